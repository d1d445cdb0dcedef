/*
 * Drives a shell that sticks to what it hits, through phases run in FixedUpdate. FIRE records the
 * root's velocity. START moves the shell forward, still parented, for 0.07 s and sticks only to
 * another object's DamageDetector. MOVE flies free with that velocity fading until it hits
 * anything or 1.36 s pass. After a hit the shell is parented to the collider; STICK then damages
 * the detector on every step, or DUMMY waits 0.5 s, and END destroys it.
 */
using UnityEngine;

public class StickyfireController : MonoBehaviour
{
    private enum enumStickyfirePhase
    {
        INIT, FIRE, START, MOVE, HIT, STICK, DUMMY, END, DESTROY
    }

    [SerializeField] private float itsSpeed;
    [SerializeField] private float itsPower;

    private Transform itsTransform;
    private AudioSource itsAudio;

    /// <summary>
    /// Assigning the Vector3 velocity to a Vector2 keeps only x and y.
    /// </summary>
    private Vector2 itsInitialVelocity;

    private float itsPowerRate = 1f;
    private float itsLuckShift = 1f;

    private float itsStartTime;
    private float itsHitTime;
    private DamageDetector itsStickTarget;

    private float itsActualPower;

    private int itsMainObjectId;

    private enumStickyfirePhase itsFirePhase;

    void Awake()
    {
        itsTransform = transform;
        itsAudio = GetComponent<AudioSource>();
        itsActualPower = itsPower;
        itsStartTime = Time.time;
    }

    void Start()
    {
        itsTransform.Find("EffectEmitter").gameObject.layer = gameObject.layer;
        itsTransform.Find("FlareEmitter").gameObject.layer = gameObject.layer;
        itsFirePhase = enumStickyfirePhase.FIRE;
    }

    void FixedUpdate()
    {
        RaycastHit theHit;
        // Elapsed time is read before FIRE resets itsStartTime, so later phases measure from the
        // FIRE step.
        float theSubTime = Time.time - itsStartTime;

        switch(itsFirePhase)
        {
            case enumStickyfirePhase.FIRE:
                Rigidbody theRb = itsTransform.root.GetComponent<Rigidbody>();
                if (theRb)
                {
                    itsInitialVelocity = theRb.linearVelocity;
                }
                else
                {
                    itsInitialVelocity = Vector2.zero;
                }
                itsStartTime = Time.time;
                itsFirePhase = enumStickyfirePhase.START;
                break;
            case enumStickyfirePhase.START:
                // While still parented, the shell ignores hits on colliders without a detector or
                // on the firer's own parts and keeps moving.
                if (Physics.Raycast(itsTransform.position, itsTransform.up, out theHit, itsSpeed * 2f * Time.deltaTime))
                {
                    itsStickTarget = theHit.collider.GetComponent<DamageDetector>();
                    if (itsStickTarget && itsStickTarget.RefMainObjectId() != itsMainObjectId)
                    {
                        itsAudio.Play();
                        itsTransform.position = theHit.point;
                        itsTransform.parent = theHit.collider.transform;
                        itsFirePhase = enumStickyfirePhase.HIT;
                        break;
                    }
                    // A self-space translation along local y, so the shell advances along its
                    // facing while it is still parented.
                    itsTransform.Translate(0f, itsSpeed * Time.deltaTime, 0f);
                    if (0.07f < theSubTime)
                    {
                        itsTransform.parent = null;
                        itsFirePhase = enumStickyfirePhase.MOVE;
                        break;
                    }
                }
                else
                {
                    itsTransform.Translate(0f, itsSpeed * Time.deltaTime, 0f);
                    if (0.07f < theSubTime)
                    {
                        itsTransform.parent = null;
                        itsFirePhase = enumStickyfirePhase.MOVE;
                        break;
                    }
                }
                break;
            case enumStickyfirePhase.MOVE:
                // Unlike START, any collider stops the shell here; one without a DamageDetector
                // leads to DUMMY.
                if (Physics.Raycast(itsTransform.position, itsTransform.up, out theHit, itsSpeed * 3f * Time.deltaTime))
                {
                    itsStickTarget = theHit.collider.GetComponent<DamageDetector>();
                    itsAudio.Play();
                    itsTransform.position = theHit.point;
                    itsTransform.parent = theHit.collider.transform;
                    itsFirePhase = enumStickyfirePhase.HIT;
                }
                else
                {
                    // The root's velocity fades as 1/(1 + 5t): half at t = 0.2 s and a sixth at t
                    // = 1 s.
                    Vector2 theShift = itsInitialVelocity / (1f + theSubTime * 5f);
                    itsTransform.Translate((itsTransform.up * itsSpeed + (Vector3)theShift) * Time.deltaTime,Space.World);
                    if (1.36f < theSubTime)
                    {
                        itsFirePhase = enumStickyfirePhase.END;
                    }
                }
                    break;
                case enumStickyfirePhase.HIT:
                // HIT lasts one step: it records the hit time and picks STICK or DUMMY.
                itsHitTime = Time.time;
                if (itsStickTarget)
                {
                    itsFirePhase = enumStickyfirePhase.STICK;
                }
                else
                {
                    itsFirePhase = enumStickyfirePhase.DUMMY;
                }
                break;
            case enumStickyfirePhase.STICK:
                // Applies damage on every fixed step while stuck, pointed from the shell to the
                // target's transform, and stops after 1800 s.
                itsStickTarget.HitRadius(itsActualPower * (itsStickTarget.transform.position - itsTransform.position).normalized, 1, true);
                if (1800f < (Time.time - itsHitTime))
                {
                    itsFirePhase = enumStickyfirePhase.END;
                }
                break;
            case enumStickyfirePhase.DUMMY:
                if (0.5f < (Time.time - itsHitTime))
                {
                    itsFirePhase = enumStickyfirePhase.END;
                }
                break;
            case enumStickyfirePhase.END:
                Destroy(gameObject);
                itsFirePhase = enumStickyfirePhase.DESTROY;
                break;
        }
    }

    void OnDisable()
    {
        // Relies on END and DESTROY coming after every live phase: a shell disabled in flight or
        // while stuck is destroyed.
        if(itsFirePhase < enumStickyfirePhase.END)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// 発射情報を設定
    /// </summary>
    /// <param name="theLevel">射撃レベル</param>
    public void SetupShell(int theLevel, int theLuck, int theMainObjectId)
    {
        // Damage is itsPower × level × (1 + luck/100); for example, 8 × 2 × 1.2 = 19.2 for luck
        // 20. The id stops START from sticking to the firer.
        itsPowerRate = theLevel;
        itsLuckShift = 1f + theLuck * 0.01f;
        itsActualPower = itsPower * itsPowerRate * itsLuckShift;
        itsMainObjectId = theMainObjectId;
    }
}
