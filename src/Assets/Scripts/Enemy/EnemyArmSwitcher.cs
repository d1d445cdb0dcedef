/*
 * Turns on and off requests into one-frame pulses on an ArmamentAction's trigger. SwitchArmament
 * sets a pending flag only when the request would change the status. Update passes that flag to
 * SetTrigger every frame and then clears it, so each request gives one true frame. SetupArmament
 * must run first, because the other methods use the armament directly.
 */
using UnityEngine;

public class EnemyArmSwitcher : MonoBehaviour
{
	// Private Members --------------------------------------------->

	private ArmamentAction	itsArmamentAction = null;
	private Vector4			itsActionRange = Vector4.zero;
	private bool			itsToggleFlag = false;
	private bool			isSwitchRequest = false;

	// Frame Update ------------------------------------------------>

	private void Update ()
	{
		if (itsArmamentAction) {
			itsArmamentAction.SetTrigger (isSwitchRequest);
			isSwitchRequest = false;
		}
	}

	// Public Interface -------------------------------------------->

	public void SetupArmament (ArmamentAction theArmamentAction)
	{
		itsArmamentAction = theArmamentAction;
		itsActionRange = itsArmamentAction.GetActionRange ();
		// Only when the range w is negative does SwitchArmament(false) raise a pulse; otherwise a
		// false request does nothing.
		itsToggleFlag = (itsActionRange.w < 0f);
	}

	public void SwitchArmament (bool theValue)
	{
		if (theValue) {
			if (!itsArmamentAction.GetStatus ()) {
				isSwitchRequest = true;
			}
		}
		else {
			if (itsToggleFlag && itsArmamentAction.GetStatus ()) {
				isSwitchRequest = true;
			}
		}
	}

	public bool GetArmamentStatus ()
	{
		return itsArmamentAction.GetStatus ();
	}
}
