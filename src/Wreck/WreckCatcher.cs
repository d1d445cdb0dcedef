using System;
using UnityEngine;

public class WreckCatcher : MonoBehaviour
    {
    [SerializeField] private float  itsRadius ;

    private Transform   itsTransform ;
    private LayerMask   itsWreckLayer ;
    private bool        itsActiveFlag ;
    private Action<int> itsPickupSignal ;

	void Awake ( )
        {
        this.itsTransform   = base.transform ;
        this.itsWreckLayer  = 
            LayerMask.GetMask ( new string[] { "Wreck" } ) ;
        }

	void Update ( )
        {
        if ( this.itsActiveFlag )
            {
            Collider[]  theHits ;

            theHits = 
                Physics.OverlapSphere ( this.itsTransform.position, 
                    this.itsRadius, this.itsWreckLayer,
                    QueryTriggerInteraction.Ignore ) ;
            if ( ( theHits != null )
              && ( 0 < theHits.Length ) )
                {
                EnemyWreckController    theController ;

                foreach ( var theHit in theHits )
                    {
                    theController   =
                        theHit.transform.parent.GetComponent<EnemyWreckController>() ;
                    if ( theController )
                        {
                        if ( this.itsPickupSignal != null )
                            {
                            int theWreckId  = theController.Pickup ( ) ;
                            if ( 0 < theWreckId )
                                {
                                this.itsPickupSignal ( theWreckId ) ;
                                }
                            }
                        else
                            {
                            theController.Retrieve ( ) ;
                            }
                        break ;
                        }
                    }
                }
            }
        }

    public void SetActive ( 
            bool theValue 
            )
        {
        this.itsActiveFlag  = theValue ;
        }

    public void SetPickupSignal ( Action<int> thePickupSignal )
        {
        this.itsPickupSignal    = thePickupSignal ;
        }

    }
