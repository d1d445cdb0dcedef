using UnityEngine;

public class RotationCanceler : MonoBehaviour
    {
    [SerializeField] private bool   itsAutoActivateFlag  = true ;
    [SerializeField] private bool   itsFixedRotationFlag ;

    private Transform   itsTransform ;
    private Quaternion  itsBaseRotation ;

    private bool        itsActiveFlag ;
    private bool        itsEnableFlag ;

    private void Start()
        {
        this.itsTransform   = base.transform ;
        if ( this.itsAutoActivateFlag )
            {
            this.SetActive ( true ) ;
            }
        }

    private void LateUpdate()
        {
        if ( this.itsActiveFlag 
          && this.itsEnableFlag )
            {
            this.itsTransform.rotation  = this.itsBaseRotation ;
            }
        }

    public void SetActive ( 
            bool theValue 
            )
        {
        this.itsActiveFlag  = theValue ;
        if ( theValue )
            {
            itsBaseRotation = 
                this.itsFixedRotationFlag 
                    ? Quaternion.identity 
                    : this.itsTransform.rotation ;
            }
        }

    private void OnEnable()
        {
        this.itsEnableFlag  = true ;
        }

    private void OnDisable()
        {
        this.itsEnableFlag  = false ;
        }

    }
