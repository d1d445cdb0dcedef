/*
 * Samples a target's bearing, distance and bearing rate in a coroutine and caches them for
 * GetTargetInfo. Between samples it waits max(distance / 300, level interval), where the interval
 * is 0.1, 1 or 10 s for HIGH, MID or LOW; a HIGH sentry 150 units away samples every 0.5 s. The
 * target counts as seen only within the radar distance, which all sentries share, and with a z
 * offset under 50. Otherwise it reads as none: angle 180, infinite distance, speed 0.
 */
using UnityEngine;

public class EnemySentry : MonoBehaviour
{
	// Local Enum Types ------------------------------------------>

	private enum enumSentryActiveLevel
	{
		HIGH,
		MID,
		LOW,
	}

	// Local Serialized Members ------------------------------------------>

	[SerializeField]
	private enumSentryActiveLevel	itsActiveLevel = enumSentryActiveLevel.HIGH;

	// Private Members --------------------------------------------->

	private Transform				itsTransform           = null;
	private Rigidbody				itsRigidbody           = null;
	private Transform				itsTargetTransform     = null;
	private Rigidbody				itsTargetRigidbody     = null;
	/// <summary>
	/// Planar distance to the target, or to PlayerDistanceOrigin2 when no target is set; it also
	/// paces the sampling loop.
	/// </summary>
	private float					itsCameraDistance      = Mathf.Infinity;
	private float					itsTargetDistance      = Mathf.Infinity;
	private float					itsTargetAngle         = 180f;
	private float					itsTargetSpeed         = 0f;
	private static float			itsRadarDistance       = 300f;
	private float					itsInterval            = 0f;

	// Main Process ------------------------------------>

	private void Awake ()
	{
		itsTransform = transform;
		itsRigidbody = GetComponent <Rigidbody> ();
		itsInterval = (
			(itsActiveLevel == enumSentryActiveLevel.HIGH) ? 0.1f : (
				(itsActiveLevel == enumSentryActiveLevel.MID) ? 1f : (
					10f
				)
			)
		);
	}

	private void Start ()
	{
		StartCoroutine( SentrySequence() );
	}

	private System.Collections.IEnumerator SentrySequence ()
	{
		yield return new WaitForSeconds (0.5f);
		while (true) {
			if (itsTargetTransform) {
				Vector3 lRelative = itsTargetTransform.position - itsTransform.position;
				Vector2 lPosition = lRelative;
				itsCameraDistance = lPosition.magnitude;
				if (itsCameraDistance < itsRadarDistance) {
					if (lRelative.z < 50f) {
						itsTargetDistance = itsCameraDistance;
						// Degrees from the sentry's up, positive when the target lies clockwise of
						// it; this is set before GetTargetSpeed, which reads it.
						itsTargetAngle = Vector2.SignedAngle (lPosition, itsTransform.up);
						itsTargetSpeed = GetTargetSpeed ();
					}
					else {
						itsTargetDistance = Mathf.Infinity;
						itsTargetAngle = 180f;
						itsTargetSpeed = 0f;
					}
				}
				else {
					itsTargetDistance = Mathf.Infinity;
					itsTargetAngle = 180f;
					itsTargetSpeed = 0f;
				}
			}
			else {
				itsCameraDistance = PlayerDistanceOrigin2.GetDistance (itsTransform);
				itsTargetDistance = Mathf.Infinity;
				itsTargetAngle = 180f;
				itsTargetSpeed = 0f;
			}
			yield return new WaitForSeconds (Mathf.Max (itsCameraDistance / 300f, itsInterval));
		}
	}

	/// <summary>
	/// Gives the target's sideways motion as an angle. It multiplies the relative speed by the sine
	/// of the bearing less the angle between the two velocities, divides by the distance and
	/// returns the arctangent in degrees. A relative speed of 10 with sine 1 at distance 20 gives
	/// about 26.6°.
	/// </summary>
	private float GetTargetSpeed ()
	{
		Vector2 lTargetVelocity = itsTargetRigidbody.linearVelocity;
		Vector2 lOwnVelocity = itsRigidbody.linearVelocity;
		return Mathf.Atan (
			Mathf.Sin (
				Mathf.DeltaAngle (Vector2.SignedAngle (lTargetVelocity, lOwnVelocity), itsTargetAngle) * Mathf.Deg2Rad
			) * (lTargetVelocity - lOwnVelocity).magnitude / itsTargetDistance
		) * Mathf.Rad2Deg;
	}

	// Public Interface -------------------------------------------->

	public (float, float, float, float) GetTargetInfo () { return (itsTargetAngle, itsTargetDistance, itsTargetSpeed, itsCameraDistance); }

	public void SetTarget (GameObject theTargetObject)
	{
		// A null target is ignored and the previous one is kept.
		if (theTargetObject != null) {
			itsTargetTransform = theTargetObject.transform;
			itsTargetRigidbody = theTargetObject.GetComponent <Rigidbody> ();
		}
	}

	public static void SetStealthPlayer (bool theValue)
	{
		// Stealth shrinks the detection distance for every sentry at once, from 300 to 30.
		itsRadarDistance = (theValue) ? 30f : 300f;
	}
}
