/*
 * Moves a homing shell in fixed steps. The first step copies the parent's rotation. Each later
 * step scans for a target if it has none, or turns its up axis toward the one it has, then
 * raycasts ahead, checks its lifetime and moves forward. A hit damages a DamageDetector that is
 * not the firer's, leaves the hit effect at the contact point and destroys the shell.
 */
using UnityEngine;

public class StalkingfireController : MonoBehaviour
{
    private enum enumStalkingfirePhase
    {
        INIT, FIRE,
        MOVE, DESTROY
    }

    [SerializeField] private float itsSpeed;
    [SerializeField] private float itsView;
    [SerializeField] private float itsLifetime;
    [SerializeField] private float itsPower;

    private float itsPowerRate = 1f;
    private float itsLuckShift = 1f;
    private Transform itsTransform;
    private Transform itsTarget;
    /// <summary>
    /// OverlapSphereNonAlloc writes at most 250 colliders into this buffer and returns how many it
    /// wrote.
    /// </summary>
    private Collider[] itsOverlapTable = new Collider[250];

    private Vector3 itsEuler = Vector3.zero;

    private float itsStartTime;
    private float itsActualPower;

    private int itsMainObjectId;

    /// <summary>
    /// No scan runs before this time. It starts at zero, so the first MOVE step scans at once.
    /// </summary>
    private float itsScanTime;

    private enumStalkingfirePhase itsFirePhase;

    void Awake()
    {
        itsTransform = transform;
        itsActualPower = itsPower;
        itsStartTime = Time.time;
    }

    void Start()
    {
        itsTransform.Find("EffectEmitter").gameObject.layer = gameObject.layer;
        itsTransform.Find("HitEmitter").gameObject.layer = gameObject.layer;
        itsFirePhase = enumStalkingfirePhase.FIRE;
    }

    void FixedUpdate()
    {
        switch (itsFirePhase)
        {
            case enumStalkingfirePhase.FIRE:
                itsTransform.rotation = itsTransform.parent.rotation;
                itsFirePhase = enumStalkingfirePhase.MOVE;
                break;
            case enumStalkingfirePhase.MOVE:
                //------------- 追尾の切り替え

                if (itsTarget == null)
                {
                    // A destroyed target compares equal to null through Unity's == overload, so
                    // scanning resumes once the target is gone.
                    if (itsScanTime < Time.time)
                    {
                        int theIndex = Physics.OverlapSphereNonAlloc(itsTransform.position, 250f, itsOverlapTable);
                        if (0 < theIndex)
                        {
                            // The nearest search starts at 300. A candidate must lie within 1 unit
                            // in z and within itsView degrees of the up axis, measured about z,
                            // and the closest one wins.
                            float theDistance = 300f;
                            Transform theResult = null;
                            for (int i = 0; i < theIndex; i++)
                            {
                                Transform theTrans = itsOverlapTable[i].transform;
                                Vector3 theDiff = theTrans.position - itsTransform.position;
                                if (Mathf.Abs(theDiff.z) < 1f && Mathf.Abs(Vector3.SignedAngle(itsTransform.up, theDiff, Vector3.forward)) < itsView)
                                {
                                    float theTargetDist = theDiff.magnitude;
                                    if (theTargetDist < theDistance)
                                    {
                                        theResult = theTrans;
                                        theDistance = theTargetDist;
                                    }
                                }
                            }

                            if (theResult)
                            {
                                itsTarget = theResult;
                                itsScanTime = 0f;
                            }
                            else
                            {
                                itsScanTime = Time.time + 0.1f;
                            }
                        }
                    }
                }
                else
                {
                    Vector3 theFacePoint = itsTarget.position - itsTransform.position;
                    // This angle turns the up axis toward the target: a target along +y gives 0°,
                    // and one along -x gives 90°.
                    float theAngle = Mathf.Atan2(-theFacePoint.x, theFacePoint.y) * Mathf.Rad2Deg;
                    itsEuler.z = theAngle;
                    itsTransform.eulerAngles = itsEuler;
                }

                //------------- 当たりチェック

                if (Physics.Raycast(itsTransform.position, itsTransform.up, out RaycastHit theHit, itsSpeed * 1.5f * Time.deltaTime))
                {
                    DamageDetector theDetector = theHit.collider.GetComponent<DamageDetector>();
                    GameObject theHitEffect = itsTransform.Find("HitEmitter").gameObject;
                    if (theDetector && theDetector.RefMainObjectId() != itsMainObjectId)
                    {
                        theDetector.HitRadius(itsActualPower * (theDetector.transform.position - itsTransform.position).normalized, 0, false);
                    }
                    // Detaching the hit effect keeps it alive after this object is destroyed.
                    theHitEffect.transform.parent = null;
                    theHitEffect.transform.position = theHit.point;
                    theHitEffect.SetActive(true);

                    Destroy(gameObject);
                    itsFirePhase = enumStalkingfirePhase.DESTROY;
                    break;
                }

                //------------- 時間で破棄

                if (itsLifetime < Time.time - itsStartTime)
                {
                    Destroy(gameObject);
                    itsFirePhase = enumStalkingfirePhase.DESTROY;
                    break;
                }

                //------------- 前進移動

                itsTransform.Translate(itsTransform.up * itsSpeed * Time.deltaTime, Space.World);

                break;
        }
    }

    void OnDisable()
    {
        // Depends on DESTROY being the last enum value: a shell disabled in any earlier phase is
        // destroyed rather than left inactive.
        if (itsFirePhase < enumStalkingfirePhase.DESTROY)
        {
            Destroy(gameObject);
            itsFirePhase = enumStalkingfirePhase.DESTROY;
        }
    }

    /// <summary>
    /// 発射情報を設定
    /// </summary>
    /// <param name="theLevel">射撃レベル</param>
    public void SetupShell(int theLevel, int theLuck, int theMainObjectId)
    {
        // Damage is itsPower × level × (1 + luck/100); for example, 10 × 3 × 1.05 = 31.5 for luck
        // 5. The main object id keeps the firer's own detectors from taking hits.
        itsPowerRate = theLevel;
        itsLuckShift = 1f + theLuck * 0.01f;
        itsActualPower = itsPower * itsPowerRate * itsLuckShift;
        itsMainObjectId = theMainObjectId;
    }
}
