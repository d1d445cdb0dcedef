/*
 * Toggles a stealth state on each trigger press: for the player it sets a global flag through
 * EnemySentry, and for other hosts it switches the host's radar blip between HALF and NORMAL.
 * TriggerOut clears the state through the same two paths, and every change is reported through
 * SendBusySignal.
 */
using UnityEngine;

/*****************************************************************************
 Script for ARMStealthcoat.
 *****************************************************************************/

public class ArmStealthcoatAction : ArmamentAction {
	private RadarBlipMotor itsRadarBlipMotor;

	private bool itsActiveFlag;

	protected override void StartArmament() {
		// Only non-player hosts need the blip; the lookup expects a child named RadarBlip that
		// carries a RadarBlipMotor.
		if(!itsPlayerFlag && itsMainObject) {
			itsRadarBlipMotor = itsMainObject.transform.Find("RadarBlip").GetComponent<RadarBlipMotor>();
		}
	}

	protected override void TriggerOn() {
		itsActiveFlag = !itsActiveFlag;
		if(itsPlayerFlag) {
			EnemySentry.SetStealthPlayer(itsActiveFlag);
		}
		else {
			itsRadarBlipMotor?.SetMode(itsActiveFlag ? RadarBlipMotor.enumRadarBlipMode.HALF : RadarBlipMotor.enumRadarBlipMode.NORMAL);
		}
		SendBusySignal(itsActiveFlag);
	}

	protected override void TriggerOut() {
		// The guard keeps a TriggerOut on an inactive coat from sending another false busy signal.
		if(itsActiveFlag) {
			itsActiveFlag = false;
			if(itsPlayerFlag) {
				EnemySentry.SetStealthPlayer(false);
			}
			else {
				itsRadarBlipMotor?.SetMode(RadarBlipMotor.enumRadarBlipMode.NORMAL);
			}
			SendBusySignal(false);
		}
	}

	public override bool GetStatus() { return itsActiveFlag; }
	public override int GetArmamentId() { return 15; }
	public override string GetDisplayName() { return "Stealthcoat"; }
	public override bool GetOffsetMode() { return false; }
	public override Vector4 GetActionRange() { return new Vector4(300f,180f,0f,-1f); }
	protected override int[] GetLevelTable() { return new int[] { 5, 9999, 9999, 9999, 9999 }; }
}
