using UnityEngine;

public class WreckButtonSensor : MonoBehaviour
    {
    private GameObject  itsEnemyIcon ;
    private bool        itsActiveFlag ;
    private bool        itsMouseFlag ;

    private void Start()
        {
        this.itsEnemyIcon   = this.transform.parent.Find ( "EnemyIcon" ).gameObject ;
        this.GetComponent<MouseClickReceiver>().SetDelegate ( 
            null, null, this.MouseIn, null 
            ) ;
        }

    private void MouseIn ( 
            bool theStatus 
            )
        {
        this.itsMouseFlag   = theStatus ;
        this.itsEnemyIcon.SetActive ( 
            this.itsActiveFlag && this.itsMouseFlag 
            ) ;
        }

    public void SetActive ( 
            bool theValue 
            )
        {
        this.itsActiveFlag  = theValue ;
        this.itsEnemyIcon.SetActive ( 
            this.itsActiveFlag && this.itsMouseFlag 
            ) ;
        }

    }
