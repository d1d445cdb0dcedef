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
    private Vector2 itsCatchForce = Vector2.zero ;

    private EnemyWreckController.enumWreckPhase itsPhase = 
        EnemyWreckController.enumWreckPhase.INIT ;

    private static GameObject   itsPickupEffect ;
    private static GameObject   itsRetrieveEffect ;

	void Awake ( )
        {
        this.itsTransform   = base.transform ;
        this.itsThrustMotor = this.GetComponent<ThrustMotor> ( ) ;
        }

	void Start ( )
        {
        SpriteRenderer  theRenderer ;

        theRenderer =
            this.itsTransform.Find ( "RadarBlip" ).GetComponent<SpriteRenderer>();
        theRenderer.sprite  = GameSpriteProvider2.GetRadarItem()[3] ;
        theRenderer.color   = new Color ( 1.0f, 0.5667f, 0.0f ) ;

        this.itsThrustMotor.SetThrust ( 0.0f ) ;
        this.itsThrustMotor.SetRotate ( Random.Range ( 0.5f, 1.0f ) ) ;
        this.itsDamageDetector  =
            this.itsTransform.Find ( "Wreck" ).GetComponent<DamageDetector>() ;

        this.itsCatchEffect 
            = this.itsTransform.Find ( "CatchEffect" ).GetComponent<CatchEffectMotor>() ;
		}

	void Update ( )
        {
        if ( this.itsPhase == EnemyWreckController.enumWreckPhase.ACTIVE )
            {
            if ( this.itsCatchFlag )
                {
                if ( this.itsRemainTime < 5.0f )
                    {
                    this.itsRemainTime  = 5.0f ;
                    }
                this.itsDamageDetector.HitForce ( this.itsCatchForce, 1 ) ;
                this.itsCatchEffect.Catch ( ) ;
                this.itsCatchFlag       = false ;
                this.itsCatchForce      = Vector2.zero ;
                }
            else
                {
                this.itsRemainTime  -= Time.deltaTime ;
                }

            if ( this.itsRemainTime < 0.0f )
                {
                this.itsPhase   = EnemyWreckController.enumWreckPhase.END ;
                this.GetComponent<LifeManager> ( ).SelfDestroy ( false ) ;
                }
            else
                {
                if ( 310.0f < PlayerDistanceOrigin2.GetDistance ( this.itsTransform ) )
                    {
                    Destroy ( this.gameObject ) ;
                    }
                }
            }
        }

    public void SetWreckId ( 
            int theWreckId 
            )
        {
        this.itsWreckId = theWreckId ;
        this.itsPhase   = EnemyWreckController.enumWreckPhase.START ;
        base.Invoke ( "Activate", 0.5f ) ;
        }

    private void Activate()
        {
        this.itsRemainTime  = Random.Range ( 60.0f, 90.0f ) ;
        this.itsPhase       = EnemyWreckController.enumWreckPhase.ACTIVE ;
        }

    public int Pickup ( )
        {
        int theWreckId  = -1 ;

        if ( this.itsPhase == EnemyWreckController.enumWreckPhase.ACTIVE )
            {
            theWreckId = this.itsWreckId ;
            GameObject.Instantiate ( itsPickupEffect, 
                this.itsTransform.position, this.itsTransform.rotation ) ;
            GameObject.Destroy ( this.gameObject ) ;
            }

        return ( theWreckId ) ;
        }

    public void Retrieve()
        {
        if ( this.itsPhase == EnemyWreckController.enumWreckPhase.ACTIVE )
            {
            GameObject.Instantiate ( itsRetrieveEffect, 
                this.itsTransform.position, this.itsTransform.rotation ) ;
            GameObject.Destroy ( this.gameObject ) ;
            }

        }

    public void Catch ( 
            Vector2 theForce 
            )
        {
        this.itsCatchFlag   = true ;
        this.itsCatchForce  = theForce ;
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
