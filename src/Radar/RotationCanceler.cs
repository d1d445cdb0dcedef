/*
 * Holds this object's world rotation fixed after activation, however its parent turns.
 * SetActive(true) captures the rotation to keep. That is identity when itsFixedRotationFlag is
 * set, otherwise the rotation at that moment. LateUpdate writes it back after the Update calls, so
 * the parent's turns made in Update are undone before rendering.
 */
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
        itsTransform   = transform ;
        if ( itsAutoActivateFlag )
            {
            // SetActive(true) reads itsTransform unless the fixed flag is set, so activation needs
            // the assignment above to have run first.
            SetActive ( true ) ;
            }
        }

    private void LateUpdate()
        {
        if ( itsActiveFlag 
          && itsEnableFlag )
            {
            itsTransform.rotation  = itsBaseRotation ;
            }
        }

    public void SetActive ( 
            bool theValue 
            )
        {
        itsActiveFlag  = theValue ;
        if ( theValue )
            {
            // Capturing the rotation at activation time means a later SetActive(true) re-bases the
            // rotation on whatever it is at that moment.
            itsBaseRotation = 
                itsFixedRotationFlag 
                    ? Quaternion.identity 
                    : itsTransform.rotation ;
            }
        }

    private void OnEnable()
        {
        itsEnableFlag  = true ;
        }

    private void OnDisable()
        {
        itsEnableFlag  = false ;
        }

    }
