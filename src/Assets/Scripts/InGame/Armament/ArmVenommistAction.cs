/*
 * Toggles a mist particle emitter with each trigger press and reports the on and off state through
 * SendBusySignal; TriggerOut stops it only if it is running.
 */
using UnityEngine;

/*****************************************************************************
 Script for ARMVenommist.
 *****************************************************************************/

public class ArmVenommistAction : ArmamentAction {
	private ParticleSystem itsFireEmitter;

	private bool itsActiveFlag;

	protected override void StartArmament() {
		// Needs a child named FireEmitter with a ParticleSystem; the toggles below use it without
		// a null check.
		itsFireEmitter = itsTransform.Find("FireEmitter").GetComponent<ParticleSystem>();
	}

	protected override void TriggerOn() {
		// A press while active turns the mist off, so one button both starts and stops it.
		if(itsActiveFlag) {
			itsActiveFlag = false;
			itsFireEmitter.Stop();
			SendBusySignal(false);
		}
		else {
			itsActiveFlag = true;
			itsFireEmitter.Play();
			SendBusySignal(true);
		}
	}

	protected override void TriggerOut() {
		if(itsActiveFlag) {
			itsActiveFlag = false;
			itsFireEmitter.Stop();
			SendBusySignal(false);
		}
	}

	public override bool GetStatus() { return itsActiveFlag; }
	public override int GetArmamentId() { return 93; }
	public override string GetDisplayName() { return "Venommist"; }
	public override bool GetOffsetMode() { return false; }
	public override Vector4 GetActionRange() { return new Vector4(30f,180f,1f,-1f); }
	protected override int[] GetLevelTable() { return new int[] { 5, 9999, 9999, 9999, 9999 }; }
}
