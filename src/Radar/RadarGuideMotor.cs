/*
 * Copies the assigned player's rotation onto this radar guide every frame and shows the first
 * radar-item sprite; once the player reference is null or destroyed, the component removes itself.
 */
using UnityEngine;

public class RadarGuideMotor : MonoBehaviour
    {
    [SerializeField] Transform  itsPlayer ;
    private Transform           itsTransform ;

    private void Start()
        {
        itsTransform   = transform ;
        GetComponent<SpriteRenderer>().sprite  =
            GameSpriteProvider2.GetRadarItem ( ) [0] ;
        }

    private void Update()
        {

        if ( itsPlayer )
            {
            itsTransform.rotation  = itsPlayer.rotation ;
            }
        else
            {
            // Destroy(this) removes only this component, leaving the GameObject and its sprite in
            // place.
            Destroy ( this ) ;
            }


        }

    }
