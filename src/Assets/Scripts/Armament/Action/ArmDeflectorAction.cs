/*
 * Swirls nearby enemies sideways while switched on. On each active frame Update finds colliders
 * within 5 units. It takes each main-body DamageDetector of another object and applies itsPower
 * along the outward direction turned 90 degrees in the XY plane. TriggerOn toggles the field, and
 * TriggerOut forces it off.
 */
using UnityEngine;

/// <summary>
/// Controller for the ARM09 "Deflector" armament.
/// </summary>
public class ArmDeflectorAction : ArmamentAction
{
    [SerializeField]
    float itsPower;

    LoopAudio itsLoopAudio;
    ParticleSystem itsEffectEmitter;
    bool itsActiveFlag;

    //Awake時に一回だけ呼び出される。--------------------------------------------
    protected override void SetupArmament()
    {
        itsLoopAudio = GetComponent<LoopAudio>();
    }

    //Start時に一回だけ呼び出される。--------------------------------------------
    protected override void StartArmament()
    {
        itsEffectEmitter = itsTransform.Find("EffectEmitter").GetComponent<ParticleSystem>();

        if (itsPlayerFlag == true)
        {
            GetComponent<AudioSource>().spatialBlend = 0.0f;
        }
    }

    //-------------------------------------------------------------------
    void Update()
    {
        if (itsActiveFlag == true)
        {
            // Radius 5 equals the first component of GetActionRange. No layer mask is given, so
            // colliders on every layer are checked.
            Collider[] theHitColliders = Physics.OverlapSphere(itsTransform.position, 5);

            if (theHitColliders != null)
            {
                Vector3 theForce;

                foreach (var theCollider in theHitColliders)
                {
                    var theDamageDetector = theCollider.GetComponent<DamageDetector>();

                    if (theDamageDetector != null && theDamageDetector.RefMainBody() == true &&
                        theDamageDetector.RefMainObjectId() != itsMainObjectId)
                    {
                        // Unit vector from this unit out to the collider, times itsPower.
                        theForce = (theCollider.transform.position - itsTransform.position).normalized * itsPower;
                        // Maps (x, y) to (y, -x), a clockwise quarter turn in the XY plane. For
                        // example, an outward (1, 0) becomes (0, -1), and an outward (0, 1)
                        // becomes (1, 0), so targets are pushed around the unit rather than away.
                        theForce = new Vector3(theForce.y, -theForce.x, theForce.z);
                        theDamageDetector.HitForce(theForce, 1);
                    }
                }
            }
        }
    }

    //攻撃ボットン TRIGGER ON の時の処理。
    protected override void TriggerOn()
    {
        // Each press flips the field; audio, effect and busy signal follow.
        if (itsActiveFlag == true)
        {
            itsActiveFlag = false;
            itsLoopAudio.StopAudio(0.1f);
            itsEffectEmitter.Stop();
            SendBusySignal(false);
        }
        else
        {
            itsActiveFlag = true;
            itsLoopAudio.PlayAudio(0.1f);
            itsEffectEmitter.Play();
            SendBusySignal(true);
        }
    }

    //攻撃ボットン TRIGGER OUT の時の処理。
    protected override void TriggerOut()
    {
        if (itsActiveFlag == true)
        {
            itsActiveFlag = false;
            itsLoopAudio.StopAudio(0.1f);
            itsEffectEmitter.Stop();
            SendBusySignal(false);
        }
    }

    //発射フラグを返す。
    public override bool GetStatus()
    {
        return itsActiveFlag;
    }

    //-------------------------------------------------------------------
    //アビブリティー用。

    public override int GetArmamentId()
    {
        return 9;
    }

    public override string GetDisplayName()
    {
        return "Deflector";
    }

    public override bool GetOffsetMode()
    {
        return false;
    }

    public override Vector4 GetActionRange()
    {
        return new Vector4(5, 180, 0, -1);
    }

    protected override int[] GetLevelTable()
    {
        return new[] { 5, 9999, 9999, 9999, 9999 };
    }
}
