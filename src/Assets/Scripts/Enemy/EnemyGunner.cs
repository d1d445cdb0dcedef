/*
 * Decides each frame whether an armament's trigger is held. FireDirection stores the target's
 * angle and distance. Update tests them against the distance, half-angle and interval (x, y, w)
 * read in SetupArmament and calls SetTrigger. It then resets the target to 180° and infinite
 * distance, so FireDirection must be called again before each Update to keep firing. Armaments
 * with negative w are refused and logged.
 */
using UnityEngine;

public class EnemyGunner : MonoBehaviour
{
	// Private Members --------------------------------------------->

	private ArmamentAction	itsArmamentAction = null;
	private float			itsActionRangeD = 0f;
	private float			itsActionRangeA = 0f;
	private float			itsActionRangeI = 0f;

	// States
	private float			itsTargetAngle    = 180f;
	private float			itsTargetDistance = Mathf.Infinity;
	private float			itsTargetHold     = 0f;
	/// <summary>
	/// No new shot can start before this time, so the first is possible once the game clock passes
	/// 0.5 s.
	/// </summary>
	private float			itsTriggerWait    = 0.5f;

	// Frame Update ------------------------------------------------>

	private void Update ()
	{
		if (itsArmamentAction) {
			bool lTriggerFlag;
			if (Time.time < itsTargetHold) lTriggerFlag = true;
			else {
				lTriggerFlag = false;
				if (itsTriggerWait < Time.time && itsTargetDistance < itsActionRangeD + 1f) {
					// The allowed angle grows by atan(2.5 / (distance + 1.5)): at distance 3.5
					// this adds about 26.6°, and at 48.5 about 2.9°.
					if (Mathf.Abs (itsTargetAngle) < (itsActionRangeA + Mathf.Atan (2.5f / (itsTargetDistance + 1.5f)) * Mathf.Rad2Deg)) {
						lTriggerFlag = true;
						if (0f < itsActionRangeI) {
							// With interval 4 the trigger is held for 2 s and the next shot waits
							// 4 s; an interval of 0.5 gives 0.25 s and 1 s.
							itsTargetHold = Time.time + itsActionRangeI * 0.5f;
							itsTriggerWait = Time.time + Mathf.Max (itsActionRangeI, 1f);
						}
					}
				}
			}
			itsArmamentAction.SetTrigger (lTriggerFlag);
		}
		itsTargetAngle = 180f;
		itsTargetDistance = Mathf.Infinity;
	}

	// Public Interface -------------------------------------------->

	public void SetupArmament (ArmamentAction theArmamentAction)
	{
		itsArmamentAction = theArmamentAction;
		Vector4	lActionRange = itsArmamentAction.GetActionRange ();
		if (lActionRange.w < 0f) {
			LogHandler.DisplayLog ("ERR: Gunnner can not handle " + itsArmamentAction.GetDisplayName ());
			itsArmamentAction = null;
			lActionRange = Vector4.zero;
		}
		itsActionRangeD = lActionRange.x;
		itsActionRangeA = lActionRange.y;
		itsActionRangeI = lActionRange.w;
	}

	public void FireDirection (float theAngle, float theDistance, float theSpeed)
	{
		itsTargetAngle = theAngle;
		itsTargetDistance = theDistance;
	}

	public float GetActionRangeD () { return itsActionRangeD; }
	public float GetActionRangeA () { return itsActionRangeA; }
	public float GetActionRangeI () { return itsActionRangeI; }
}
