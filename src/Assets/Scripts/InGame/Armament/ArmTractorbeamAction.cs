/*
 * Holds a pulling beam while the trigger is held, run as a phase machine in Update. ON
 * sphere-casts along the up axis; on a hit it stores the target, gives it a small pull and moves
 * to HIT. In HIT, each frame re-aims at the target within a 3 degree cone and pulls it toward the
 * beam origin. Losing the target drops back to ON, and releasing the trigger returns any phase
 * above OFF to OFF, stopping audio and hiding the line.
 */
using UnityEngine;

/*****************************************************************************
 Script for ARMTractorbeam.
 *****************************************************************************/

public class ArmTractorbeamAction : ArmamentAction {
	[SerializeField]
	private float itsBeamRange;
	[SerializeField]
	private float itsBeamPower;
	[SerializeField]
	private float itsSpeedLimit;
	[SerializeField]
	private float itsBreakingRate;

	private readonly Vector3 itsLocalOrigin = new Vector3(0f,-0.5f,0f);

	private LineRenderer itsLineRenderer;
	private LoopAudio itsLoopAudio;
	private float itsActualBeamRange;

	private Transform itsTarget;
	private DamageDetector itsTargetDamageDetector;
	private Vector3 itsBeamDirection;
	private enumTractorbeamPhase itsFirePhase;
	private bool itsFireFlag;

	protected override void SetupArmament() {
		itsLineRenderer = GetComponent<LineRenderer>();
		itsLoopAudio = GetComponent<LoopAudio>();
		// The cast reaches half a unit past the nominal range, while a miss is drawn at the
		// nominal range.
		itsActualBeamRange = itsBeamRange + 0.5f;
	}

	protected override void StartArmament() {
		itsLineRenderer.SetPosition(0,itsLocalOrigin);
		itsFirePhase = enumTractorbeamPhase.OFF;
	}

	private void Update() {
		if(itsFireFlag) {
			switch(itsFirePhase) {
			case enumTractorbeamPhase.OFF:
				// OFF lasts a single frame: it starts the loop audio, shows a short stub beam and
				// clears any old target.
				itsLoopAudio.PlayAudio(0.1f);
				itsBeamDirection = Vector3.up;
				itsLineRenderer.SetPosition(1,itsBeamDirection*0.15f);
				itsLineRenderer.enabled = true;

				itsTarget = null;
				itsFirePhase = enumTractorbeamPhase.ON;
				break;
			case enumTractorbeamPhase.ON:
				Vector3 theOrigin = itsTransform.TransformPoint(itsLocalOrigin);
				if(Physics.SphereCast(theOrigin,0.15f,itsTransform.up,out RaycastHit theHitInfo,itsActualBeamRange,itsTargetLayer)) {
					itsTarget = theHitInfo.collider.transform;
					itsTargetDamageDetector = itsTarget.GetComponent<DamageDetector>();
					if(itsTargetDamageDetector) {
						Vector3 theDirection = (theOrigin-itsTarget.position).normalized;
						// The first-contact pull is one tenth of the beam power, aimed toward the
						// origin.
						itsTargetDamageDetector.HitForce(theDirection*0.1f*itsBeamPower,1);
					}
					itsLineRenderer.SetPosition(1,itsBeamDirection*(theHitInfo.distance+0.15f));
					itsFirePhase = enumTractorbeamPhase.HIT;
				}
				else {
					itsLineRenderer.SetPosition(1,itsBeamDirection*itsBeamRange);
				}
				break;
			case enumTractorbeamPhase.HIT:
				if(itsTarget) {
					theOrigin = itsTransform.TransformPoint(itsLocalOrigin);

					Vector3 theTargetDirection = itsTransform.InverseTransformDirection(itsTarget.position-theOrigin).normalized;
					float theTargetAngle = Vector3.Angle(theTargetDirection,Vector3.up);
					// Slerping from up by 3/angle caps the beam at 3 degrees off the up axis; a
					// target 30 degrees off gives t = 0.1, so the beam leans 3 degrees toward it.
					itsBeamDirection =  (theTargetAngle < 3f) ? theTargetDirection : Vector3.Slerp(Vector3.up,theTargetDirection,3f/theTargetAngle);
					Vector3 theActualDirection = itsTransform.TransformDirection(itsBeamDirection);

					if(Physics.SphereCast(theOrigin,0.15f,theActualDirection,out theHitInfo,itsActualBeamRange,itsTargetLayer)) {
						// The target is kept only while the re-aimed cast hits that same
						// transform; anything in between drops it.
						if(theHitInfo.collider.transform == itsTarget) {
							if(itsTargetDamageDetector) {
								Rigidbody theHitRigidbody = theHitInfo.rigidbody;
								Vector3 theDirection = (theOrigin-itsTarget.position).normalized;
								if(theHitRigidbody) {
									Vector3 theVelocity = theHitRigidbody.linearVelocity;
									float theProgress = Vector3.Dot(theDirection,theVelocity);
									// The pull eases off as the target's speed toward the origin
									// nears itsSpeedLimit. With a limit of 10, closing at 5 gives
									// 0.5, moving away at 10 reaches the cap of 2, and closing at
									// 10 or more hits the floor of 0.01.
									float theForceRate = Mathf.Clamp(1f-theProgress/itsSpeedLimit,0.01f,2f);
									Vector3 theDirectedVelocity = theVelocity-theDirection*theProgress;
									// Subtracts the sideways velocity scaled by itsBreakingRate,
									// damping drift across the beam line.
									Vector3 theHitVector = theDirection * theForceRate * itsBeamPower - theDirectedVelocity * itsBreakingRate;
									itsTargetDamageDetector.HitForce(theHitVector,1);
								}
								else {
									itsTargetDamageDetector.HitForce(theDirection*0.1f*itsBeamPower,1);
								}
							}
							itsLineRenderer.SetPosition(1,itsBeamDirection * (theHitInfo.distance+0.15f));
						}
						else {
							itsTarget = null;
						}
					}
					else {
						itsTarget = null;
					}
				}

				if(!itsTarget) {
					itsBeamDirection = Vector3.up;
					itsLineRenderer.SetPosition(1,itsBeamDirection*0.15f);
					itsFirePhase = enumTractorbeamPhase.ON;
				}
				break;
			}
		}
		else if(itsFirePhase > enumTractorbeamPhase.OFF) {
			itsLoopAudio.StopAudio(0.1f);
			itsLineRenderer.enabled = false;
			itsFirePhase = enumTractorbeamPhase.OFF;
		}
	}

	protected override void TriggerOn() {
		itsFireFlag = true;
		SendBusySignal(true);
	}

	protected override void TriggerOff() {
		itsFireFlag = false;
		SendBusySignal(false);
	}

	public override bool GetStatus() { return itsFireFlag; }
	public override int GetArmamentId() { return 86; }
	public override string GetDisplayName() { return "Tractorbeam"; }
	public override Vector4 GetActionRange() { return new Vector4(itsBeamRange,0f,0f,0f); }
	protected override int[] GetLevelTable() { return new int[] { 5, 9999, 9999, 9999, 9999 }; }

	private enum enumTractorbeamPhase {
		INIT, OFF, ON, HIT
	}
}
