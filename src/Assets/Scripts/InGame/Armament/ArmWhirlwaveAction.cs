/*
 * Fires a ring of twelve particle turrets at once and holds a 1.45 second busy window.
 * StartArmament configures the template turret, clones it twelve times at 30 degree steps around a
 * full circle, then destroys the template. TriggerOn fires every clone and schedules FireOut to
 * clear the flag.
 */
using UnityEngine;

/*****************************************************************************
 Script for ARMWhirlwave.
 *****************************************************************************/

public class ArmWhirlwaveAction : ArmamentAction {
	private Transform[] itsTurret = new Transform[12];
	private Transform[] itsEmitter = new Transform[12];
	private ParticleEmitterMotor[] itsEmitterMotor = new ParticleEmitterMotor[12];

	private AudioSource itsAudio;

	private bool itsFireFlag;

	protected override void SetupArmament() {
		itsAudio = GetComponent<AudioSource>();
	}

	protected override void StartArmament() {
		Transform theTurret = itsTransform.Find("Turret");
		Transform theEmitter = theTurret.Find("FireEmitter");
		// Layer and power are set on the template before cloning, so each copy inherits them.
		ParticleSystemUtil.SetCollisionLayer(theEmitter.GetComponent<ParticleSystem>(),itsTargetLayer);
		theEmitter.GetComponent<WhirlwaveDamage>().SetPowerRate(itsRuntimeLevel);
		theTurret.localPosition = -itsTransform.localPosition;
		theEmitter.localPosition = itsTransform.localPosition;
		for(int theCount = 0; theCount < 12; theCount++) {
			itsTurret[theCount] = Instantiate(theTurret.gameObject,theTurret.position,theTurret.rotation,itsTransform).transform;
			itsEmitter[theCount] = itsTurret[theCount].Find("FireEmitter");
			itsEmitterMotor[theCount] = itsEmitter[theCount].GetComponent<ParticleEmitterMotor>();
			// The last copy sits at 30 × 11 = 330 degrees, closing the circle.
			itsTurret[theCount].rotation = Quaternion.Euler(0f,0f,30f*theCount);
		}

		Destroy(theTurret.gameObject);
	}

	protected override void TriggerOn() {
		if(!itsFireFlag) {
			itsFireFlag = true;
			SendBusySignal(true);

			itsAudio.Play();
			foreach(ParticleEmitterMotor theMotor in itsEmitterMotor) { theMotor.ParticleFire(0f); }
			// Invoke finds FireOut by its name, so renaming that method breaks the reset.
			Invoke("FireOut",1.45f);
		}
	}

	private void FireOut() {
		itsFireFlag = false;
		SendBusySignal(false);
	}

	public override bool GetStatus() { return itsFireFlag; }
	public override int GetArmamentId() { return 61; }
	public override string GetDisplayName() { return "Whirlwave"; }
	public override Vector4 GetActionRange() { return new Vector4(50f,180f,0.6f,1.5f); }
	protected override int[] GetLevelTable() { return new int[] { 5, 15, 50, 150, 500 }; }
}
