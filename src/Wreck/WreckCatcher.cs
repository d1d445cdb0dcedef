/*
 * While active, scans each frame for wreck colliders within itsRadius and handles at most one
 * wreck per frame. The parent of each hit is expected to hold the EnemyWreckController. If a
 * pickup callback is set, the wreck is picked up and its id forwarded; without one it is
 * retrieved. SetActive turns the scan on or off.
 */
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
        itsTransform   = transform ;
        itsWreckLayer  = 
            LayerMask.GetMask ( new string[] { "Wreck" } ) ;
        }

	void Update ( )
        {
        if ( itsActiveFlag )
            {
            Collider[]  theHits ;

            theHits = 
                Physics.OverlapSphere ( itsTransform.position, 
                    itsRadius, itsWreckLayer,
                    QueryTriggerInteraction.Ignore ) ;
            if ( ( theHits != null )
              && ( 0 < theHits.Length ) )
                {
                EnemyWreckController    theController ;

                foreach ( var theHit in theHits )
                    {
                    // Wreck-layer colliders are assumed to sit on a child of the object carrying
                    // the controller; a hit with no parent would throw here.
                    theController   =
                        theHit.transform.parent.GetComponent<EnemyWreckController>() ;
                    if ( theController )
                        {
                        if ( itsPickupSignal != null )
                            {
                            int theWreckId  = theController.Pickup ( ) ;
                            // Pickup returns -1 for a wreck that is not ACTIVE; that case and an
                            // id of 0 are not forwarded.
                            if ( 0 < theWreckId )
                                {
                                itsPickupSignal ( theWreckId ) ;
                                }
                            }
                        else
                            {
                            theController.Retrieve ( ) ;
                            }
                        // The loop stops after the first hit that has a controller, even if that
                        // pickup was refused; hits without one are skipped and the loop goes on.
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
        itsActiveFlag  = theValue ;
        }

    public void SetPickupSignal ( Action<int> thePickupSignal )
        {
        itsPickupSignal    = thePickupSignal ;
        }

    }
