/*
 * Steers an enemy ship by turning a one-frame order into thrust and rotate inputs for its
 * ThrustMotor. Callers set an angle, distance, speed and mode through MoveDirection or through the
 * prowl, patrol and fixed-mode helpers. Update reads the velocity in the ship's own frame, picks
 * inputs by mode and applies them. It then resets the order to IDLE, so an order not renewed
 * before the next Update gives zero inputs. Angles are signed degrees from the local up axis,
 * positive clockwise.
 */
using UnityEngine;

public class EnemyNavigator : MonoBehaviour
{
	public enum enumEnemyNavigateMode
	{
		IDLE,
		NORMAL,
		SHOOTING1,
		SHOOTING2,
		FLYBY,
		DISTANCE,
		ESCAPE,
		FREE,
		FACE,
		STOP,
		LEFT,
		RIGHT,
		LEFTS,
		RIGHTS,
	}

	// Private Members --------------------------------------------->

	private Transform		itsTransform = null;
	private Rigidbody		itsRigidbody = null;
	private ThrustMotor		itsThrustMotor = null;

	// captured state
	private float			itsTargetAngle    = 0f;
	private	float			itsTargetDistance = 0f;
	private	float			itsTargetSpeed    = 0f;
	private enumEnemyNavigateMode
							itsNavigateMode   = enumEnemyNavigateMode.IDLE;
	/// <summary>
	/// Set to ±1 at Awake. It chooses which side of the target SetFaceAngle offsets its aim, and is
	/// set to the side opposite the target whenever the target is more than 90° off the nose.
	/// </summary>
	private	float			itsGapSign		  = 1f;
	/// <summary>
	/// A random value from 0 to 1 per ship that shifts offsets and distance thresholds, so each
	/// ship's numbers differ slightly.
	/// </summary>
	private	float			itsPersonalValue  = 0f;

	// prowl area
	private Vector2			itsProwlCenter = Vector2.zero;
	private	float			itsProwlRange  = 0f;
	/// <summary>
	/// A rotation of 30 / range radians built in SetProwlArea; PatrolAround uses it to move its aim
	/// point about 30 units along the prowl circle.
	/// </summary>
	private float			itsUnitXX      = 0f;
	private float			itsUnitXY      = 0f;
	private float			itsUnitYX      = 0f;
	private float			itsUnitYY      = 0f;
	private float			itsGunnerRange = 15f;

	// Common Functions -------------------------------------------->

	private float SetFaceAngle (float theVelocityAngle, float theVelocityValue, float theGap)
	{
		float lTargetAngle;
		// A positive gap shifts the aim sideways by atan(gap / distance); a gap of 10 at distance
		// 100 is about 5.7°.
		if (0f < theGap) {
			if (90f < Mathf.Abs (itsTargetAngle)) {
				itsGapSign = -Mathf.Sign (itsTargetAngle);
			}
			lTargetAngle = Mathf.Repeat (itsTargetAngle - Mathf.Atan2 (theGap, itsTargetDistance) * Mathf.Rad2Deg * itsGapSign + 540f, 360f) - 180f;
		}
		else {
			lTargetAngle = itsTargetAngle;
		}
		float lVelocityAngle = Mathf.Repeat (theVelocityAngle - lTargetAngle + 540f, 360f) - 180f;
		float lCorrectAngle;
		// When the velocity is within 3° of the aim, the correction is -29 times the error;
		// between 3° and 90° it is a fixed 87° against the error, so an error of 30° gives -87°. A
		// rearward velocity is corrected by 0.983 times its error from straight back.
		if (Mathf.Abs (lVelocityAngle) < 90f) {
			if (Mathf.Abs (lVelocityAngle) < 3f) {
				lCorrectAngle = lVelocityAngle * -29f;
			}
			else {
				lCorrectAngle = Mathf.Clamp (Mathf.Repeat (lVelocityAngle - Mathf.Sign (lVelocityAngle) * 180f + 540f, 360f) - 180f, -87f, 87f);
			}
		}
		else {
			lCorrectAngle = (lVelocityAngle - Mathf.Sign (lVelocityAngle) * 180f) * 0.983f;
		}
		// The correction is scaled by (speed - 8) × 0.02, held to 0..0.95. At speed 8 or less the
		// aim is returned unchanged; at speed 30 a 2° error gives -58 × 0.44, about -25.5°.
		return Mathf.Repeat (lTargetAngle + lCorrectAngle * Mathf.Clamp ((theVelocityValue - 8f) * 0.02f, 0f, 0.95f) + 540f, 360f) - 180f;
	}

	// Main Proccess ----------------------------------------------->

	private void Awake ()
	{
		itsTransform = transform;
		itsRigidbody = GetComponent <Rigidbody> ();
		itsThrustMotor = GetComponent <ThrustMotor> ();
		itsGapSign = (Random.value < 0.5f) ? -1f : 1f;
		itsPersonalValue = Random.value;
	}

	private void Update ()
	{
		// Calculate Relative Velocity

		Vector2 lRelativeVelocity = itsTransform.InverseTransformDirection (itsRigidbody.linearVelocity);
		float lVelocityAngle = Vector2.SignedAngle (lRelativeVelocity, Vector2.up);
		float lVelocityValue = lRelativeVelocity.magnitude;

		// Behavior Controll

		float lThrustInput = 0f;
		float lRotateInput = 0f;
		switch (itsNavigateMode) {
		default:
		case enumEnemyNavigateMode.IDLE:
			break;
		case enumEnemyNavigateMode.NORMAL:
			// Within 1 unit of the target the ship gets no input. Thrust is +0.5 while the heading
			// is within 40° and -0.5 beyond 140°, and rotation saturates beyond about 16.7°.
			if (1f < itsTargetDistance) {
				float lFaceAngle = SetFaceAngle (lVelocityAngle, lVelocityValue, 0f);
				lThrustInput = Mathf.Clamp ((90f - Mathf.Abs (lFaceAngle)) * 0.01f, -0.5f, 0.5f);
				lRotateInput = Mathf.Clamp ((lFaceAngle) * 0.03f, -0.5f, 0.5f);
			}
			else {
				lThrustInput = 0f;
				lRotateInput = 0f;
			}
			break;
		case enumEnemyNavigateMode.SHOOTING1:
		case enumEnemyNavigateMode.SHOOTING2:
			{
				// 交戦戦術

				bool lOrbitFlag = (itsNavigateMode == enumEnemyNavigateMode.SHOOTING1);
				if (50f < itsTargetDistance) {
					float lFaceAngle = SetFaceAngle (lVelocityAngle, lVelocityValue, 10f + itsPersonalValue * 5f);
					lThrustInput = Mathf.Clamp ((90f - Mathf.Abs (lFaceAngle)) * 0.01f, -0.5f, 0.5f);
					lRotateInput = Mathf.Clamp ((lFaceAngle) * 0.03f, -0.5f, 0.5f);
				}
				else {
					// This lead is added to the facing. With target speed 10 at distance 30 in
					// SHOOTING1 and a personal value of 0, it is 10 × 2 × 0.15 = 3°.
					float lAngleFactor = itsTargetSpeed * (itsTargetDistance / 15f) * ((lOrbitFlag ? 0.15f : 0.45f) - itsPersonalValue * 0.1f);
					float lFaceAngle = Mathf.Clamp ((itsTargetAngle) * 1.5f + lAngleFactor, -135f, 135f);
					// Closer than 7.5..12.5 units, thrust is positive only when the target is
					// behind. Farther out, when the velocity is within 45° of the target, the ship
					// closes only beyond the gunner range and otherwise gets negative thrust
					// toward a target ahead.
					if (7.5f + itsPersonalValue * 5f < itsTargetDistance) {
						if (Mathf.Abs (Mathf.DeltaAngle (lVelocityAngle, itsTargetAngle)) < 45f) {
							if (itsGunnerRange + itsPersonalValue * 5f < itsTargetDistance) {
								lThrustInput = Mathf.Clamp ((90f - Mathf.Abs (itsTargetAngle)) * 0.01f, -0.5f, 0.5f);
							}
							else {
								lThrustInput = Mathf.Clamp ((Mathf.Abs (itsTargetAngle) - 90f) * 0.03f, -0.5f, 0.5f);
							}
						}
						else {
							lThrustInput = Mathf.Clamp ((90f - Mathf.Abs (itsTargetAngle)) * 0.03f, -0.5f, 0.5f);
						}
					}
					else {
						lThrustInput = Mathf.Clamp ((Mathf.Abs (itsTargetAngle) - 90f) * 0.05f, -0.5f, 0.5f);
					}
					lRotateInput = Mathf.Clamp ((lFaceAngle) * 0.03f, -0.7f, 0.7f);
				}
			}
			break;
		case enumEnemyNavigateMode.FLYBY:
			{
				// まずプレイヤーに近づく

				if (50f < itsTargetDistance) {
					float lFaceAngle = SetFaceAngle (lVelocityAngle, lVelocityValue, 8f + itsPersonalValue * 2f);
					lThrustInput = Mathf.Clamp ((90f - Mathf.Abs (lFaceAngle)) * 0.01f, -0.5f, 0.5f);
					lRotateInput = Mathf.Clamp ((lFaceAngle) * 0.03f, -0.5f, 0.5f);
				}

				// 至近距離で撃ち抜ける可能性があるとき

				else {
					// Beyond 8..10 units the ship runs at full thrust while turning gently away
					// from the target (gain -0.01, at most 0.2). Closer in it acts like the close
					// SHOOTING case without lead.
					float lFaceAngle = Mathf.Clamp ((itsTargetAngle) * 1.5f, -135f, 135f);
					if (8f + itsPersonalValue * 2f < itsTargetDistance) {
						lThrustInput = 0.5f;
						lRotateInput = Mathf.Clamp ((lFaceAngle) * -0.01f, -0.2f, 0.2f);
					}
					else {
						lThrustInput = Mathf.Clamp ((Mathf.Abs (itsTargetAngle) - 90f) * 0.05f, -0.5f, 0.5f);
						lRotateInput = Mathf.Clamp ((lFaceAngle) * 0.03f, -0.7f, 0.7f);
					}
				}
			}
			break;
		case enumEnemyNavigateMode.DISTANCE:
			// Beyond 200 units the ship heads for the target. Nearer, as in ESCAPE, it turns
			// toward the point opposite the target (a target at 30° gives -150°) and thrusts
			// forward only while the target is more than 60° off the nose.
			if (200f < itsTargetDistance) {
				lThrustInput = Mathf.Clamp ((90f - Mathf.Abs (itsTargetAngle)) * 0.02f, -0.5f, 0.5f);
				lRotateInput = Mathf.Clamp ((itsTargetAngle) * 0.1f, -0.5f, 0.5f);
			}
			else {
				lThrustInput = Mathf.Clamp ((Mathf.Abs (itsTargetAngle) - 60f) * 0.02f, -0.5f, 0.5f);
				lRotateInput = Mathf.Clamp ((Mathf.Repeat (itsTargetAngle + 360f, 360f) - 180f) * 0.1f, -0.5f, 0.5f);
			}
			break;
		case enumEnemyNavigateMode.ESCAPE:
			lThrustInput = Mathf.Clamp ((Mathf.Abs (itsTargetAngle) - 60f) * 0.02f, -0.5f, 0.5f);
			lRotateInput = Mathf.Clamp ((Mathf.Repeat (itsTargetAngle + 360f, 360f) - 180f) * 0.1f, -0.5f, 0.5f);
			break;
		case enumEnemyNavigateMode.FREE:
			lThrustInput = 0.5f;
			lRotateInput = 0f;
			break;
		case enumEnemyNavigateMode.FACE:
			lThrustInput = 0f;
			lRotateInput = Mathf.Clamp ((itsTargetAngle) * 0.1f, -0.5f, 0.5f);
			break;
		case enumEnemyNavigateMode.STOP:
			// Thrust opposes the motion: it is positive when moving within 10° of straight back,
			// negative within 10° of straight ahead, and zero in between.
			if (170f < Mathf.Abs (lVelocityAngle)) {
				lThrustInput = 0.5f;
			}
			else if (Mathf.Abs (lVelocityAngle) < 10f) {
				lThrustInput = -0.5f;
			}
			else {
				lThrustInput = 0f;
			}
			lRotateInput = Mathf.Clamp ((Mathf.Repeat (lVelocityAngle + 180f, 180f) - 90f) * 0.1f, -0.5f, 0.5f);
			break;
		case enumEnemyNavigateMode.LEFT:
			lThrustInput = 0f;
			lRotateInput = -1f;
			break;
		case enumEnemyNavigateMode.RIGHT:
			lThrustInput = 0f;
			lRotateInput = 1f;
			break;
		case enumEnemyNavigateMode.LEFTS:
			if (1f < itsTargetDistance) {
				float lFaceAngle = SetFaceAngle (lVelocityAngle, lVelocityValue, 0f);
				// Rotation is full while thrust follows (90 - |face|) cubed × 0.0000015: a face of
				// 0° gives 0.5 (clamped from 1.09), 30° gives 0.32 and 60° gives about 0.04.
				lThrustInput = Mathf.Clamp (Mathf.Pow (90f - Mathf.Abs (lFaceAngle), 3f) * 0.0000015f, -0.5f, 0.5f);
				lRotateInput = -1f;
			}
			else {
				lThrustInput = 0f;
				lRotateInput = -1f;
			}
			break;
		case enumEnemyNavigateMode.RIGHTS:
			if (1f < itsTargetDistance) {
				float lFaceAngle = SetFaceAngle (lVelocityAngle, lVelocityValue, 0f);
				lThrustInput = Mathf.Clamp (Mathf.Pow (90f - Mathf.Abs (lFaceAngle), 3f) * 0.0000015f, -0.5f, 0.5f);
				lRotateInput = 1f;
			}
			else {
				lThrustInput = 0f;
				lRotateInput = 1f;
			}
			break;
		}

		// Apply Control

		itsThrustMotor.SetThrust (lThrustInput);
		itsThrustMotor.SetRotate (lRotateInput);

		// Clear State

		itsTargetAngle    = 0f;
		itsTargetDistance = 0f;
		itsNavigateMode   = enumEnemyNavigateMode.IDLE;
	}

	// Public Interface -------------------------------------------->

	public void MoveDirection (float theAngle, float theDistance, float theSpeed,
								enumEnemyNavigateMode theNavigateMode)
	{
		itsTargetAngle    = theAngle;
		itsTargetDistance = theDistance;
		itsTargetSpeed    = theSpeed;
		itsNavigateMode   = theNavigateMode;
	}

	/// <summary>
	/// Works relative to the prowl center in local space. Within 1 unit the ship flies free. With
	/// the center ahead within 75°, it heads there, turning by 0.9 of the angle while inside half
	/// the range. Otherwise it uses ESCAPE against the center while inside the range, and NORMAL
	/// toward the center once outside.
	/// </summary>
	public void ProwlAround ()
	{
		Vector2 lOriginPosition = itsTransform.InverseTransformPoint (itsProwlCenter);
		float lOriginDistance = lOriginPosition.magnitude;
		if (1f < lOriginDistance) {
			float lOriginAngle = Vector2.SignedAngle (lOriginPosition, Vector2.up);
			if (Mathf.Abs (lOriginAngle) < 75f) {
				if (lOriginDistance < itsProwlRange * 0.5f) {
					itsTargetAngle    = lOriginAngle * 0.9f;
					itsTargetDistance = lOriginDistance;
					itsNavigateMode   = enumEnemyNavigateMode.NORMAL;
				}
				else {
					itsTargetAngle    = lOriginAngle;
					itsTargetDistance = lOriginDistance;
					itsNavigateMode   = enumEnemyNavigateMode.NORMAL;
				}
			}
			else {
				itsTargetAngle    = lOriginAngle;
				itsTargetDistance = lOriginDistance;
				if (lOriginDistance < itsProwlRange) {
					itsNavigateMode = enumEnemyNavigateMode.ESCAPE;
				}
				else {
					itsNavigateMode = enumEnemyNavigateMode.NORMAL;
				}
			}
		}
		else {
			GoFree ();
		}
	}

	public void PatrolAround (int theHand)
	{
		if (itsProwlRange < 30f) {
			if (itsProwlRange < 1f) {
				GoFree ();
			}
			else {
				ProwlAround ();
			}
		}
		else {
			Vector2 lOriginPosition = itsTransform.InverseTransformPoint (itsProwlCenter);
			if (lOriginPosition.magnitude < 20f) {
				ProwlAround ();
			}
			else {
				int lSign;
				if (theHand == 0) lSign = (lOriginPosition.x < 0f) ? -1 : 1;
				else lSign = (theHand < 0f) ? -1 : 1;

				// Points from the center toward the ship with the length of the range, so center
				// plus this vector is the nearest point on the prowl circle.
				Vector2 lFaceVector = lOriginPosition.normalized * itsProwlRange * -1f;
				float lFaceX = lFaceVector.x;
				float lFaceY = lFaceVector.y;
				// Rotates that vector by lSign × 30 / range radians; a range of 60 gives 0.5 rad,
				// about 28.6°.
				float lDeltaX = lFaceX * itsUnitXX + (lFaceY * itsUnitYX * lSign);
				float lDeltaY = (lFaceX * itsUnitXY * lSign) + lFaceY * itsUnitYY;
				Vector2 lEscapePosition = lOriginPosition + new Vector2 (lDeltaX, lDeltaY);

				itsTargetAngle = Vector2.SignedAngle (lEscapePosition, Vector2.up);
				itsTargetDistance = lEscapePosition.magnitude;
				itsNavigateMode = enumEnemyNavigateMode.NORMAL;
			}
		}
	}

	public void SetProwlArea (Vector3 theProwlArea)
	{
		// x and y give the center and z the radius. A radius of 0 makes the unit terms NaN, but
		// PatrolAround never reads them then, because it handles ranges under 1 first.
		itsProwlCenter = theProwlArea;
		itsProwlRange = theProwlArea.z;
		float lDeltaR = 30f / itsProwlRange;
		itsUnitXX = Mathf.Cos (lDeltaR);
		itsUnitXY = -(Mathf.Sin (lDeltaR));
		itsUnitYX = Mathf.Sin (lDeltaR);
		itsUnitYY = Mathf.Cos (lDeltaR);
	}

	public float GetProwlError ()
	{
		if (0f < itsProwlRange) return itsTransform.InverseTransformPoint (itsProwlCenter).magnitude / itsProwlRange;
		return Mathf.Infinity;
	}

	public void SetGunnerRange (float theValue)
	{
		// Uses 70% of the value, held to 10..20: 25 gives 17.5.
		itsGunnerRange = Mathf.Clamp (theValue * 0.7f, 10f, 20f);
	}

	public void GoIdle ()
	{
		itsTargetAngle    = 0f;
		itsTargetDistance = 0f;
		itsNavigateMode   = enumEnemyNavigateMode.IDLE;
	}

	public void GoFree ()
	{
		itsTargetAngle    = 0f;
		itsTargetDistance = 0f;
		itsNavigateMode   = enumEnemyNavigateMode.FREE;
	}

	public void StopMove ()
	{
		itsTargetAngle    = 0f;
		itsTargetDistance = 0f;
		itsNavigateMode   = enumEnemyNavigateMode.STOP;
	}

	public void TurnLeft ()
	{
		itsTargetAngle    = 0f;
		itsTargetDistance = 0f;
		itsNavigateMode   = enumEnemyNavigateMode.LEFT;
	}

	public void TurnRight ()
	{
		itsTargetAngle    = 0f;
		itsTargetDistance = 0f;
		itsNavigateMode   = enumEnemyNavigateMode.RIGHT;
	}
}
