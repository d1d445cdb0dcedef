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
        this.itsTransform   = base.transform;
        this.itsTestRadius  = this.itsRadius + 0.5f;
        this.itsTargetLayer = 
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
                this.itsTransform.position, this.itsTestRadius, this.itsTargetLayer ) ;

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
                                        - this.itsTransform.position ;
                    theDistance     = this.itsRadius - theNormVector.magnitude ;
                    if ( 0.0f < theDistance )
                        {
                        theNormVector   = theNormVector.normalized ;
                        theScale        = Mathf.Min ( theDistance, 5.0f ) ;
                        theForce        = theNormVector * theScale * this.itsForce ;
                        theDamageDetector.HitForce ( theForce, 1 ) ;
                        }
                    }
                }

            }
        }

    }
