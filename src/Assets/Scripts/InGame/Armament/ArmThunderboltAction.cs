/*
 * Auto-aims a lightning bolt at the nearest collider in reach while toggled on. When idle, Update
 * scans a sphere each frame and hands the closest valid hit to FireSequence. FireSequence draws a
 * jagged line, hits three times over three frames, pushes the target, then holds itsBusyFlag for
 * about a second so the scan pauses. Damage uses itsActualPower, which SetPowerRate and
 * SetLuckLevel both rebuild from base power, level rate and luck shift.
 */
using System.Collections;
using UnityEngine;

/*****************************************************************************
 Script for ARMThunderbolt.
 *****************************************************************************/

public class ArmThunderboltAction : ArmamentAction {
	[SerializeField]
	private float itsBeamRange;
	[SerializeField]
	private float itsBeamPower;

	[SerializeField]
	private float itsPushPower;

	private AudioSource itsAudio;
	private Transform itsLineTransform;
	private LineRenderer itsLineRenderer;
	private float itsLineOffset;

	private float itsActualPower;
	private float itsPowerRate = 1f;
	private float itsLuckShift = 1f;

	private bool itsActiveFlag;
	private bool itsBusyFlag;

	protected override void SetupArmament() {
		itsAudio = GetComponent<AudioSource>();
		itsActualPower = itsBeamPower;
	}

	protected override void StartArmament() {
		itsLineTransform = itsTransform.Find("BeamRenderer");
		// Shifts the beam renderer back by this object's local offset; the length of that shift
		// becomes itsLineOffset, the inner radius where targeting starts.
		itsLineTransform.localPosition = itsTransform.localPosition * -1f;
		itsLineRenderer = itsLineTransform.GetComponent<LineRenderer>();
		itsLineOffset = itsLineTransform.localPosition.magnitude;
		if(itsPlayerFlag) { itsAudio.spatialBlend = 0f; }

		SetPowerRate(itsRuntimeLevel);
	}

	private void Update() {
		if(itsActiveFlag && !itsBusyFlag) {
			// The search radius adds the inner offset, so reach extends itsBeamRange beyond it.
			Collider[] theColliderArray = Physics.OverlapSphere(itsLineTransform.position,itsLineOffset+itsBeamRange);
			if(theColliderArray != null) {
				float theClosestDistance = 999.9f;
				Collider theClosestHit = null;
				Vector3 theClosestPoint = Vector3.zero;
				foreach(Collider theCollider in theColliderArray) {
					DamageDetector theDamageDetector = theCollider.GetComponent<DamageDetector>();
					// Colliders without a DamageDetector still count as targets; only parts whose
					// main object id matches the firer are skipped.
					if(theDamageDetector == null || theDamageDetector.RefMainObjectId() != itsMainObjectId) {
						Vector3 theHitPoint = theCollider.ClosestPoint(itsLineTransform.position);
						float theDistance = (theHitPoint-itsLineTransform.position).magnitude;
						// Points inside the inner offset are ignored; 999.9 is only the starting
						// bound for the nearest search.
						if(itsLineOffset < theDistance && theDistance < theClosestDistance) {
							theClosestHit = theCollider;
							theClosestDistance = theDistance;
							theClosestPoint = theHitPoint;
						}
					}
				}
				if(theClosestHit) {
					StartCoroutine(FireSequence(theClosestHit,theClosestPoint));
				}
			}
		}
	}

	private IEnumerator FireSequence(Collider theTarget, Vector3 thePoint) {
		// This body runs up to its first yield within Update's call, so the busy flag is already
		// set before the next frame's scan.
		if(!itsBusyFlag) {
			itsBusyFlag = true;

			Vector3[] linePos = new Vector3[70];
			int linePosCount = 1;
			// The bolt starts 2 units inside the offset sphere, on the line toward the hit point.
			Vector3 originPos = itsLineTransform.position+(thePoint-itsLineTransform.position).normalized*(itsLineOffset-2f);
			linePos[0] = originPos;
			Vector3 theDifference;
			do {
				theDifference = thePoint - originPos;
				if(theDifference.magnitude < 0.5f) { break; }
				// Each step moves 0.2 toward the target plus a 0.15 jitter in the XY plane, so a
				// 10 unit gap takes roughly 48 steps. The loop stops at 69, which leaves index 69
				// free for the end point in the 70 slot array.
				originPos = originPos + theDifference.normalized * 0.2f + (Vector3)Random.insideUnitCircle.normalized * 0.15f;
				linePos[linePosCount] = originPos;
				linePosCount += 1;
			} while(linePosCount != 69);

			linePos[linePosCount] = thePoint;
			linePosCount += 1;
			itsLineRenderer.positionCount = linePosCount;
			for(int theCount = 0; theCount < linePosCount; theCount++) {
				itsLineRenderer.SetPosition(theCount,linePos[theCount]);
			}
			Vector3 theHitVector = (theTarget.transform.position-itsLineTransform.position).normalized;
			DamageDetector theDamageDetector = theTarget.GetComponent<DamageDetector>();

			itsAudio.Play();
			itsLineRenderer.enabled = true;
			if(theDamageDetector) {
				// Three radius hits one frame apart, then one push along the line from beam origin
				// to the target's centre.
				Vector3 theDamage = itsActualPower * theHitVector;
				theDamageDetector.HitRadius(theDamage,0,false);
				yield return null;
				theDamageDetector.HitRadius(theDamage,0,false);
				yield return null;
				theDamageDetector.HitRadius(theDamage,0,false);
				theDamageDetector.HitForce(itsPushPower*theHitVector,0);
			}
			else {
				// Two empty frames keep the flash on screen as long as in the damaging branch.
				yield return null;
				yield return null;
			}

			yield return null;
			itsLineRenderer.enabled = false;

			yield return new WaitForSeconds(0.95f);
			itsBusyFlag = false;
		}
	}

	private void SetPowerRate(float theValue) {
		// The level rate is clamped to 0.5..10; for example, base power 10, level 3 and luck 20
		// give 10 × 3 × 1.2 = 36.
		itsPowerRate = Mathf.Clamp(theValue,0.5f,10f);
		itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
	}

	private void SetLuckLevel(int theLevel) {
		itsLuckShift = 1f + theLevel * 0.01f;
		itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
	}

	protected override void TriggerOn() {
		if(itsActiveFlag) {
			itsActiveFlag = false;
			SendBusySignal(false);
		}
		else {
			itsActiveFlag = true;
			SendBusySignal(true);
		}
	}

	protected override void TriggerOut() {
		if(itsActiveFlag) {
			itsActiveFlag = false;
			SendBusySignal(false);
		}
	}

	public override bool GetStatus() { return itsActiveFlag; }
	public override int GetArmamentId() { return 35; }
	public override string GetDisplayName() { return "Thunderbolt"; }
	public override Vector4 GetActionRange() { return new Vector4(itsBeamRange,180f,0f,-1f); }
	protected override int[] GetLevelTable() { return new int[] { 5, 15, 50, 150, 500 }; }
}
