/*
 * Each frame, pushes nearby colliders on four named layers outward from this object's position. A
 * sphere query finds the colliders. Those whose DamageDetector reports RefMainBody() true get a
 * force along the line from the center to them, scaled by how far inside itsRadius they sit.
 */
using UnityEngine;

public class PortalDefender : MonoBehaviour
    {
    [SerializeField] private float  itsRadius;
    [SerializeField] private float  itsForce;

    private Transform   itsTransform;
    private float       itsTestRadius;
    private LayerMask   itsTargetLayer;

    private void Awake()
        {
        itsTransform   = transform;
        // The query sphere is 0.5 larger than the push radius, so objects at the edge are found;
        // any beyond itsRadius get a non-positive depth below and are skipped.
        itsTestRadius  = itsRadius + 0.5f;
        itsTargetLayer = 
            LayerMask.GetMask ( new string[] {
                "EnemyBody", "EnemyBodyS", "Obstacle", "Wreck"
                } ) ;
        }

    private void Update()
        {
        Collider[] theHits;
        Vector3 theNormVector;
        Transform theHitTransform;
        DamageDetector  theDamageDetector;
        float theDistance;
        float theScale;
        Vector3  theForce;

        theHits = 
            Physics.OverlapSphere ( 
                itsTransform.position, itsTestRadius, itsTargetLayer ) ;

        if ( theHits != null )
            {
            foreach ( Collider theHit in theHits )
                {
                theDamageDetector   = theHit.GetComponent<DamageDetector> ( ) ;
                if ( theDamageDetector
                  && theDamageDetector.RefMainBody ( ) )
                    {
                    theHitTransform = theHit.transform ;
                    theNormVector   = theHitTransform.position 
                                        - itsTransform.position ;
                    // This is the penetration depth: with radius 10 and a distance of 7 it is 3,
                    // and at or beyond the radius it is zero or negative.
                    theDistance     = itsRadius - theNormVector.magnitude ;
                    if ( 0.0f < theDistance )
                        {
                        theNormVector   = theNormVector.normalized ;
                        // Depth is capped at 5, so with itsForce 2 an object 8 units inside gets a
                        // force of magnitude 10, the same as one 5 deep.
                        theScale        = Mathf.Min ( theDistance, 5.0f ) ;
                        theForce        = theNormVector * theScale * itsForce ;
                        theDamageDetector.HitForce ( theForce, 1 ) ;
                        }
                    }
                }

            }
        }

    }
