/*
 * Fires a timed burst: TriggerOn plays the sound, starts the fire emitter, pushes the parent's
 * ThrustMotor backward and keeps the armament busy until FireOut runs 1.95 seconds later.
 * StartArmament points the emitter's particle collisions at the target layer and scales its damage
 * by the runtime level.
 */
using UnityEngine;

public class ArmAshblasterAction : ArmamentAction
{
	private ThrustMotor itsThrustMotor;
	private AudioSource itsAudio;
	private ParticleEmitterMotor itsEmitterMotor;
	private bool itsFireFlag;

	protected override void SetupArmament()
	{
		itsAudio = GetComponent<AudioSource>();
	}

	protected override void StartArmament()
	{
		Transform theFireEmitter = itsTransform.Find("FireEmitter");
		ParticleSystemUtil.SetCollisionLayer(theFireEmitter.GetComponent<ParticleSystem>(), itsTargetLayer);
		theFireEmitter.GetComponent<CompositeDamage>().SetPowerRate(itsRuntimeLevel);
		itsEmitterMotor = theFireEmitter.GetComponent<ParticleEmitterMotor>();

		itsThrustMotor = itsTransform.parent?.GetComponent<ThrustMotor>();
	}

	protected override void TriggerOn()
	{
		// Presses during a burst are ignored until FireOut clears the flag.
		if(!itsFireFlag)
		{
			itsFireFlag = true;
			SendBusySignal(true);

			itsAudio.Play();
			itsEmitterMotor.ParticleFire();
			// Recoil of 100 along local down; it is skipped when there is no ThrustMotor.
			itsThrustMotor?.AddExternalForce(-itsTransform.up * 100.0f);

			Invoke(nameof(FireOut), 1.95f);
		}
	}

	private void FireOut()
	{
		itsFireFlag = false;
		SendBusySignal(false);
	}

	public override bool GetStatus()
	{
		return itsFireFlag;
	}

	public override int GetArmamentId()
	{
		return 43;
	}

	public override string GetDisplayName()
	{
		return "Ashblaster";
	}

	public override Vector4 GetActionRange()
	{
		return new Vector4(40.0f, 45.0f, 0.9f, 2.0f);
	}

	protected override int[] GetLevelTable()
	{
		return new int[5]{5, 15, 50, 150, 500};
	}
}
