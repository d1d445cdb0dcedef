/*
 * Works like Fireball, but rotates through seven emitter copies whose damage comes from a
 * FireburstDamage component. StartArmament sets the collision layer on the scene's FireEmitter,
 * clones it six times and applies the runtime power rate to each copy. Every accepted TriggerOn
 * fires the next copy. FireOut runs 0.39 seconds later, and until then further triggers are
 * ignored.
 */
using UnityEngine;

// Armament Action (Fireburst)

public class ArmFireburstAction : ArmamentAction
{
    /// <summary>
    /// Sets the array sizes and the wrap point of itsCurrentEmitter.
    /// </summary>
    private static readonly int itsEmitterCount = 7;
    private GameObject[] itsEmitter = new GameObject[itsEmitterCount];
    private ParticleEmitterMotor[] itsEmitterMotor = new ParticleEmitterMotor[itsEmitterCount];
    private AudioSource itsAudio;
    private int itsCurrentEmitter;
    private bool itsFireFlag;


    protected override void SetupArmament()
    {
        itsAudio = GetComponent<AudioSource>();
    }

    protected override void StartArmament()
    {
        // Get Emitter0
        Transform tmpEmitter = itsTransform.Find("FireEmitter");
        Vector3 tmpPosition = tmpEmitter.position;
        Quaternion tmpRotation = tmpEmitter.rotation;
        ParticleSystemUtil.SetCollisionLayer(tmpEmitter.GetComponent<ParticleSystem>(), itsTargetLayer);

        // Create Emitters
        itsEmitter[0] = tmpEmitter.gameObject;

        for (int i = 1; i < itsEmitterCount; i++)
        {
            // Each clone copies the collision layer already set on the original.
            itsEmitter[i] = Instantiate(itsEmitter[0], tmpPosition, tmpRotation, itsTransform);
        }

        // For All Emitters
        for (int i = 0; i < itsEmitterCount; i++)
        {
            // Produces FireEmitter_0 through FireEmitter_6.
            itsEmitter[i].name = "FireEmitter_" + i.ToString("D1");
            // The power rate is applied after cloning, one emitter at a time.
            itsEmitter[i].GetComponent<FireburstDamage>().SetPowerRate(itsRuntimeLevel);
            itsEmitterMotor[i] = itsEmitter[i].GetComponent<ParticleEmitterMotor>();
        }
    }


    // trigger on event
    protected override void TriggerOn()
    {
        if (!itsFireFlag)
        {
            itsFireFlag = true;
            SendBusySignal(true);  // v11.4

            itsAudio.Play();
            itsEmitterMotor[itsCurrentEmitter].ParticleFire(0f);
            // Wraps from 6 back to 0, so the eighth shot reuses the first emitter.
            itsCurrentEmitter = (itsCurrentEmitter + 1) % itsEmitterCount;
            // FireOut is called by its string name; the 0.39 second delay is the minimum gap
            // between shots.
            Invoke("FireOut", 0.39f);  // tweak emitter duration
        }
    }

    private void FireOut()
    {
        itsFireFlag = false;
        SendBusySignal(false);  // v11.4
    }


    // action status refer method
    public override bool GetStatus()
    {
        return itsFireFlag;
    }


    // static info refer methods ==========

    public override int GetArmamentId()
    {
        return 67;
    }

    public override string GetDisplayName()
    {
        return "Fireburst";
    }

    public override Vector4 GetActionRange()
    {
        return new Vector4(50f, 0f, 1.4f, 0.4f);
    }

    protected override int[] GetLevelTable()
    {
        return new int[] { 5, 15, 50, 150, 500 };
    }
}
