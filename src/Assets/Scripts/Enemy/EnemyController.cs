/*
 * Base class for enemy behaviour. Awake caches the sibling control components, and Start builds
 * the radar blip, armament and warhead children. A coroutine then runs the SetupEnemy and
 * StartControl hooks, after which Update calls MainControl each frame with target data from the
 * sentry. The attack target is one static object shared by every enemy and set through SetupClass.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 敵キャラクター制御基本クラス
/// </summary>
public class EnemyController : MonoBehaviour, IBattleObjectMark
{
    [SerializeField]
    private GameObject itsArmament = null;                  // 使用武器
    [SerializeField]
    private float      itsArmamentOffset = 0.0f;            // 武器の発射位置オフセット距離
    [SerializeField]
    private float      itsSize = 2.0f;                      // 敵全体のおおよそのサイズ

    [SerializeField]
    private GameObject itsWarhead = null;                   // 使用爆弾

    private EnemySentry    itsSentry = null;                    // 索敵制御用オブジェクト

    private ArmamentAction itsArmamentAction = null;            // 使用武器
    private WarheadAction  itsWarheadAction = null;             // 使用爆弾

    private enum enumEnemyPhase : int                       // フェーズ一覧
    {
        INIT,
        START,
        RUN,
    };

    private enumEnemyPhase itsPhase = enumEnemyPhase.INIT;  // 制御フェーズ

    protected Transform         itsTransform = null;            // 自分のTransform

    protected ThrustMotor       itsThrustMotor = null;          // 主推力制御用オブジェクト
    protected EnemyNavigator    itsNavigator = null;            // 移動制御用オブジェクト
    protected EnemyGunner       itsGunner = null;               // 射撃制御用オブジェクト
    protected EnemyArmSwitcher  itsArmSwitcher = null;          // 武器制御用オブジェクト

    protected float       itsProwlRange = 0.0f;            // 自由移動できる範囲(0なら無制限)

    protected Vector2     itsProwlCenter = Vector2.zero;   // 自由移動の中心座標

    /// <summary>
    /// Static, so SetupClass must run before an enemy's Awake for that enemy's sentry to receive
    /// the target.
    /// </summary>
    private static GameObject itsTarget = null;            // 攻撃目標

    private void Awake()
    {
        // How to get components to assign to individual variables
        itsTransform = transform;

        itsThrustMotor = GetComponent<ThrustMotor>();
        itsNavigator = GetComponent<EnemyNavigator>();
        itsGunner = GetComponent<EnemyGunner>();
        itsArmSwitcher = GetComponent<EnemyArmSwitcher>();

        itsSentry = GetComponent<EnemySentry>();
        itsSentry.SetTarget(itsTarget);
    }

    private void Start()
    {
        // Setup for minimap appearance for each enemy.
        SpriteRenderer a_sp_RadarItem = itsTransform.Find("RadarBlip")?.GetComponent<SpriteRenderer>();
        if(a_sp_RadarItem)
        {
            // Every enemy uses radar sprite index 3 with an orange-yellow tint; enemies without a
            // RadarBlip child skip this.
            a_sp_RadarItem.sprite = GameSpriteProvider2.GetRadarItem()[3];
            a_sp_RadarItem.color = new Color(1.0f, 0.8f, 0.0f);
        }

        // Set up armaments and load.
        GameObject a_go_Member;
        if (itsArmament)
        {
            // Spawned itsArmamentOffset units along the enemy's up axis and parented to it, so it
            // moves and turns with the body.
            a_go_Member = Instantiate(itsArmament, itsTransform.position + (itsTransform.up * itsArmamentOffset), itsTransform.rotation);
            a_go_Member.transform.parent = itsTransform;
            itsArmamentAction = a_go_Member.GetComponent<ArmamentAction>();
            itsArmamentAction.SetLayer(gameObject.layer);
            itsArmamentAction.SetMainObject(gameObject);
        }

        // Set up warheads and load.
        if (itsWarhead)
        {
            a_go_Member = Instantiate(itsWarhead, itsTransform.position, itsTransform.rotation);
            a_go_Member.transform.parent = itsTransform;
            itsWarheadAction = a_go_Member.GetComponent<WarheadAction>();
        }

        // Delay processing until all parameters have been set.
        StartCoroutine(StartupSequence());
    }

    private IEnumerator StartupSequence()
    {
        // Wait a moment.
        yield return null;

        // Update acts only in RUN, so the enemy does nothing throughout this sequence, about one
        // frame plus 0.2 s.
        itsPhase = enumEnemyPhase.START;

        SetupEnemy();

        // Wait a moment.
        yield return new WaitForSeconds(0.2f);

        // Armament setup...
        if (itsArmamentAction)
        {
            if (itsGunner)
            {
                itsGunner.SetupArmament(itsArmamentAction);
                // Requires an EnemyNavigator on the same object whenever an EnemyGunner is
                // present; the navigator learns the gunner's action range here.
                itsNavigator.SetGunnerRange(itsGunner.GetActionRangeD());
            }

            if (itsArmSwitcher)
            {
                itsArmSwitcher.SetupArmament(itsArmamentAction);
            }

            // Sent to every MonoBehaviour on this object and its children, and only when an
            // armament exists; missing receivers are allowed.
            BroadcastMessage("ArmamentReady", SendMessageOptions.DontRequireReceiver);
        }

        StartControl();

        itsPhase = enumEnemyPhase.RUN;
    }

    protected virtual void SetupEnemy()
    {
    }

    protected virtual void StartControl()
    {
    }

    private void Update()
    {
        // Only move while in combat.
        if (itsPhase == enumEnemyPhase.RUN)
        {
            MainControl(itsSentry.GetTargetInfo());
        }
    }

    protected virtual void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
    }

    /// <summary>
    /// The x and y components give the prowl center and z gives the range; the same Vector3 is
    /// passed on to the navigator.
    /// </summary>
    public void SetProwlArea(Vector3 theProwlArea)
    {
        itsProwlCenter = theProwlArea;
        itsProwlRange = theProwlArea.z;

        itsNavigator.SetProwlArea(theProwlArea);
    }

    /// <summary>
    /// Needs a warhead prefab set in the inspector, since itsWarheadAction is assigned only in that
    /// case.
    /// </summary>
    protected void UnlockWarhead()
    {
        // アーマメントへ終了シグナル送信
        itsWarheadAction.UnlockFuse();
    }

    protected void FireWarhead(float theDelay)
    {
        itsWarheadAction.SelfFire(theDelay);
    }

    public virtual int RefEnemyId()
    {
        return -1;
    }

    public float RefSize()
    {
        return itsSize;
    }

    public static void SetupClass(GameObject theTarget)
    {
        itsTarget = theTarget;
    }
}
