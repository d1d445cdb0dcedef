/*
 * Runs a floating wreck through four phases. SetWreckId moves it from INIT to START and schedules
 * Activate 0.5 s later; Activate gives a random 60–90 s lifetime and the ACTIVE phase. Only in
 * ACTIVE does Update count down and apply pending catches, and only then do Pickup and Retrieve
 * act. Catch merely records a force, which the next Update applies. When the time runs out the
 * wreck ends through LifeManager, and beyond 310 units from the player it is destroyed directly.
 */
using UnityEngine ;

public class EnemyWreckController : MonoBehaviour, IBattleObjectMark
    {
    private enum enumWreckPhase
        {
        INIT, START, ACTIVE, END
        }

    private Transform           itsTransform ;
    private ThrustMotor         itsThrustMotor ;
    private DamageDetector      itsDamageDetector ;
    private CatchEffectMotor    itsCatchEffect ;

    private int     itsWreckId ;
    private float   itsRemainTime ;
    private bool    itsCatchFlag ;
    /// <summary>
    /// Holds the force recorded by Catch until the next ACTIVE Update applies and clears it.
    /// </summary>
    private Vector2 itsCatchForce = Vector2.zero ;

    private EnemyWreckController.enumWreckPhase itsPhase = 
        EnemyWreckController.enumWreckPhase.INIT ;

    /// <summary>
    /// These prefabs are static and shared by every wreck, so SetPickupEffect must be called before
    /// any Pickup or Retrieve.
    /// </summary>
    private static GameObject   itsPickupEffect ;
    private static GameObject   itsRetrieveEffect ;

	void Awake ( )
        {
        itsTransform   = transform ;
        itsThrustMotor = GetComponent<ThrustMotor> ( ) ;
        }

	void Start ( )
        {
        SpriteRenderer  theRenderer ;

        // Start looks up the children RadarBlip, Wreck and CatchEffect by name; a missing child
        // makes Find return null and the following GetComponent throw.
        theRenderer =
            itsTransform.Find ( "RadarBlip" ).GetComponent<SpriteRenderer>();
        theRenderer.sprite  = GameSpriteProvider2.GetRadarItem()[3] ;
        theRenderer.color   = new Color ( 1.0f, 0.5667f, 0.0f ) ;

        itsThrustMotor.SetThrust ( 0.0f ) ;
        // Thrust is set to 0 and rotation to a random value between 0.5 and 1.0.
        itsThrustMotor.SetRotate ( Random.Range ( 0.5f, 1.0f ) ) ;
        itsDamageDetector  =
            itsTransform.Find ( "Wreck" ).GetComponent<DamageDetector>() ;

        itsCatchEffect 
            = itsTransform.Find ( "CatchEffect" ).GetComponent<CatchEffectMotor>() ;
		}

	void Update ( )
        {
        if ( itsPhase == EnemyWreckController.enumWreckPhase.ACTIVE )
            {
            if ( itsCatchFlag )
                {
                // A catch with under 5 s left raises the timer to 5; longer times are kept, so 3.2
                // becomes 5 but 40 stays 40.
                if ( itsRemainTime < 5.0f )
                    {
                    itsRemainTime  = 5.0f ;
                    }
                itsDamageDetector.HitForce ( itsCatchForce, 1 ) ;
                itsCatchEffect.Catch ( ) ;
                itsCatchFlag       = false ;
                itsCatchForce      = Vector2.zero ;
                }
            else
                {
                // The countdown skips the frames on which a catch is applied.
                itsRemainTime  -= Time.deltaTime ;
                }

            if ( itsRemainTime < 0.0f )
                {
                // The phase leaves ACTIVE before SelfDestroy, so this branch does not run again on
                // later frames.
                itsPhase   = EnemyWreckController.enumWreckPhase.END ;
                GetComponent<LifeManager> ( ).SelfDestroy ( false ) ;
                }
            else
                {
                // A wreck this far from the player's reference point is removed with a plain
                // Destroy instead of SelfDestroy.
                if ( 310.0f < PlayerDistanceOrigin2.GetDistance ( itsTransform ) )
                    {
                    Destroy ( gameObject ) ;
                    }
                }
            }
        }

    public void SetWreckId ( 
            int theWreckId 
            )
        {
        itsWreckId = theWreckId ;
        itsPhase   = EnemyWreckController.enumWreckPhase.START ;
        // Invoke finds Activate by its name string, so the string must follow any rename of the
        // method.
        Invoke ( "Activate", 0.5f ) ;
        }

    private void Activate()
        {
        itsRemainTime  = Random.Range ( 60.0f, 90.0f ) ;
        itsPhase       = EnemyWreckController.enumWreckPhase.ACTIVE ;
        }

    public int Pickup ( )
        {
        // Returns -1 unless ACTIVE, so during START or END a pickup is refused and the wreck
        // stays.
        int theWreckId  = -1 ;

        if ( itsPhase == EnemyWreckController.enumWreckPhase.ACTIVE )
            {
            theWreckId = itsWreckId ;
            GameObject.Instantiate ( itsPickupEffect, 
                itsTransform.position, itsTransform.rotation ) ;
            GameObject.Destroy ( gameObject ) ;
            }

        return ( theWreckId ) ;
        }

    public void Retrieve()
        {
        if ( itsPhase == EnemyWreckController.enumWreckPhase.ACTIVE )
            {
            GameObject.Instantiate ( itsRetrieveEffect, 
                itsTransform.position, itsTransform.rotation ) ;
            GameObject.Destroy ( gameObject ) ;
            }

        }

    /// <summary>
    /// Only the latest force set before the next ACTIVE Update is applied; earlier calls in the
    /// same frame are overwritten.
    /// </summary>
    public void Catch ( 
            Vector2 theForce 
            )
        {
        itsCatchFlag   = true ;
        itsCatchForce  = theForce ;
        }

    public static void SetPickupEffect (
            GameObject thePickupEffect,
            GameObject theRetrieveEffect
            )
        {
        itsPickupEffect = thePickupEffect ;
        itsRetrieveEffect   = theRetrieveEffect ;
        }

    }
