/*
 * Shows the sibling EnemyIcon only while its wreck slot is filled and the pointer is over the
 * button. MouseIn records the hover state and SetActive records the slot state. Each then
 * recomputes the icon's visibility from both flags.
 */
using UnityEngine;

public class WreckButtonSensor : MonoBehaviour
    {
    private GameObject  itsEnemyIcon ;
    private bool        itsActiveFlag ;
    private bool        itsMouseFlag ;

    private void Start()
        {
        itsEnemyIcon   = transform.parent.Find ( "EnemyIcon" ).gameObject ;
        // Only the third delegate slot is used; the other three are passed null.
        GetComponent<MouseClickReceiver>().SetDelegate ( 
            null, null, MouseIn, null 
            ) ;
        }

    private void MouseIn ( 
            bool theStatus 
            )
        {
        itsMouseFlag   = theStatus ;
        itsEnemyIcon.SetActive ( 
            itsActiveFlag && itsMouseFlag 
            ) ;
        }

    public void SetActive ( 
            bool theValue 
            )
        {
        itsActiveFlag  = theValue ;
        itsEnemyIcon.SetActive ( 
            itsActiveFlag && itsMouseFlag 
            ) ;
        }

    }
