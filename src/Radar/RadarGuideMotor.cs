using UnityEngine;

public class RadarGuideMotor : MonoBehaviour
    {
    [SerializeField] Transform  itsPlayer ;
    private Transform           itsTransform ;

    private void Start()
        {
        this.itsTransform   = base.transform ;
        base.GetComponent<SpriteRenderer>().sprite  =
            GameSpriteProvider2.GetRadarItem ( ) [0] ;
        }

    private void Update()
        {

        if ( this.itsPlayer )
            {
            this.itsTransform.rotation  = this.itsPlayer.rotation ;
            }
        else
            {
            Destroy ( this ) ;
            }


        }

    }
