/*
 * Toggles a spinning turret carrying two fire emitters; their RadiusDamage and BlastDamage
 * components do the damage. StartArmament positions the turret and configures the emitters. Update
 * only turns the turret while itsActiveFlag is set. TriggerOn flips the state, and TriggerOut
 * forces it off.
 */
using UnityEngine;

/// <summary>
/// Controller for the ARM99 "Chaosfest" armament.
/// DamageRadius rotates around the unit while it is activated.
/// </summary>
public class ArmChaosfestAction : ArmamentAction
{
    LoopAudio itsLoopAudio;
    Transform itsJoint;
    Transform itsTurret;
    Transform itsEmitter1;
    Transform itsEmitter2;
    ParticleSystem itsFireEmitter1;
    ParticleSystem itsFireEmitter2;
    /// <summary>
    /// Turret angle in degrees, kept in the range 0 to 360 by Mathf.Repeat.
    /// </summary>
    float itsAngle;
    /// <summary>
    /// Turret's starting local Euler angles. Only the z component is replaced while spinning, so
    /// the x and y tilt are kept.
    /// </summary>
    Vector3 itsEuler;
    bool itsActiveFlag;

    //Awake時に一回だけ呼び出される。--------------------------------------------
    protected override void SetupArmament()
    {
        itsLoopAudio = GetComponent<LoopAudio>();
    }

    //Start時に一回だけ呼び出される。--------------------------------------------
    protected override void StartArmament()
    {
        itsJoint = itsTransform.Find("Joint");

        // Moves Joint down by the armament's own local height. For example, a local y of 0.8 sets
        // Joint's local y to -0.8.
        float theLocalY = itsTransform.localPosition.y;
        var thePosition = itsJoint.localPosition;
        thePosition.y = -theLocalY;
        itsJoint.localPosition = thePosition;

        itsTurret = itsJoint.Find("Turret");
        itsEuler = itsTurret.localEulerAngles;

        itsEmitter1 = itsTurret.Find("FireEmitter1");
        itsEmitter2 = itsTurret.Find("FireEmitter2");
        itsFireEmitter1 = itsEmitter1.GetComponent<ParticleSystem>();
        itsFireEmitter2 = itsEmitter2.GetComponent<ParticleSystem>();

        // Emitter shapes are pushed out along x by the armament's height plus 0.2, so the emitted
        // ring sits past that distance from the turret's axis.
        Vector3 theShapePosition = new Vector3(theLocalY + 0.2f, 0, 0);
        ParticleSystemUtil.SetShapePosition(itsFireEmitter1, theShapePosition);
        ParticleSystemUtil.SetShapePosition(itsFireEmitter2, theShapePosition);
        // Particles collide only with itsTargetLayer. The level is passed on to both damage
        // components.
        ParticleSystemUtil.SetCollisionLayer(itsFireEmitter1, itsTargetLayer);
        ParticleSystemUtil.SetCollisionLayer(itsFireEmitter2, itsTargetLayer);
        itsEmitter1.GetComponent<RadiusDamage>().SetPowerRate(itsRuntimeLevel);
        itsEmitter2.GetComponent<BlastDamage>().SetPowerRate(itsRuntimeLevel);

        if (itsPlayerFlag == true)
        {
            // For the player's own unit the loop audio is made fully 2D.
            GetComponent<AudioSource>().spatialBlend = 0.0f;
        }
    }

    //-------------------------------------------------------------------
    void Update()
    {
        if (itsActiveFlag == true)
        {
            //1回転0.5秒
            itsAngle = Mathf.Repeat(itsAngle - 720.0f * Time.deltaTime, 360.0f);
            itsEuler.z = itsAngle;
            itsTurret.localEulerAngles = itsEuler;
        }
    }

    //攻撃ボットン TRIGGER ON の時の処理。
    protected override void TriggerOn()
    {
        // Each press flips the state. Emitters, loop audio and the busy signal are switched
        // together.
        if (itsActiveFlag == true)
        {
            itsActiveFlag = false;
            itsFireEmitter1.Stop();
            itsFireEmitter2.Stop();
            itsLoopAudio.StopAudio(0.2f);
            SendBusySignal(false);
        }
        else
        {
            itsActiveFlag = true;
            itsFireEmitter1.Play();
            itsFireEmitter2.Play();
            itsLoopAudio.PlayAudio(0.2f);
            SendBusySignal(true);
        }
    }

    //攻撃ボットン TRIGGER OUT の時の処理。
    protected override void TriggerOut()
    {
        // Forces the turret off only if it is running; otherwise it does nothing.
        if (itsActiveFlag == true)
        {
            itsActiveFlag = false;
            itsFireEmitter1.Stop();
            itsFireEmitter2.Stop();
            itsLoopAudio.StopAudio(0.2f);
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
        return 99;
    }

    public override string GetDisplayName()
    {
        return "Chaosfest";
    }

    public override Vector4 GetActionRange()
    {
        return new Vector4(180, 180, 1, -1);
    }

    protected override int[] GetLevelTable()
    {
        return new[] { 5, 15, 50, 9999, 9999 };
    }
}
