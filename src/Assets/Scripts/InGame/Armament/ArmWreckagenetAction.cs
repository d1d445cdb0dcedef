/*
 * While toggled on, pulls each nearby wreck toward the host every frame. Update gathers colliders
 * within itsNetRange, keeps those tagged WreckBody, and passes a pull vector to the
 * EnemyWreckController on each collider's parent. TriggerOn and TriggerOut switch the loop audio,
 * particles and busy signal together.
 */
using UnityEngine;

/*****************************************************************************
 Script for ARMWreckagenet.
 *****************************************************************************/

public class ArmWreckagenetAction : ArmamentAction {
	[SerializeField]
	private float itsNetRange;

	private LoopAudio itsLoopAudio;
	private ParticleSystem itsEffectEmitter;

	private ThrustMotor itsThrustMotor;

	private bool itsActiveFlag;

	protected override void SetupArmament() {
		itsLoopAudio = GetComponent<LoopAudio>();
	}

	protected override void StartArmament() {
		itsEffectEmitter = itsTransform.Find("EffectEmitter").GetComponent<ParticleSystem>();
		if(itsPlayerFlag) { GetComponent<AudioSource>().spatialBlend = 0f; }
	}

	private void Update() {
		if(itsActiveFlag) {
			Collider[] theColliderArray = Physics.OverlapSphere(itsTransform.position,itsNetRange);
			if(theColliderArray != null && theColliderArray.Length != 0) {
				Rigidbody theWreckRigidbody;
				// These Vector2 values drop the z component of the 3D positions and velocities
				// assigned to them.
				Vector2 theTargetNormal,theWreckVelocity,theTargetDirection;
				foreach(Collider theCollider in theColliderArray) {
					if(theCollider.tag == "WreckBody") {
						Transform theHostTransform = theCollider.transform.parent;
						theTargetNormal = itsTransform.position-theCollider.transform.position;
						// Pull strength is 1000 at range and drops to 100 once the wreck is within
						// 4 units.
						theTargetDirection = theTargetNormal.normalized * (theTargetNormal.magnitude < 4f ? 100f : 1000f);

						theWreckRigidbody = theCollider.GetComponent<Rigidbody>();
						if(theWreckRigidbody) {
							theWreckVelocity = theWreckRigidbody.linearVelocity;
							// The cosine lies between −1 and 1, so velocity is scaled by −80 to
							// −240. A wreck heading straight at the net gets −80 × velocity and
							// one fleeing it gets −240 ×, so the term always opposes current
							// motion.
							theTargetDirection = theTargetDirection + theWreckVelocity * (Mathf.Cos(Vector2.Angle(theTargetNormal,theWreckVelocity)*Mathf.Deg2Rad)-2f)*80f;
						}

						// The collider's parent must carry an EnemyWreckController, since the
						// result of GetComponent is used without a check.
						theHostTransform.GetComponent<EnemyWreckController>().Catch(theTargetDirection);
					}
				}
			}
		}
	}

	protected override void TriggerOn() {
		if(itsActiveFlag) {
			itsActiveFlag = false;
			itsLoopAudio.StopAudio(0.1f);
			itsEffectEmitter.Stop(true,ParticleSystemStopBehavior.StopEmittingAndClear);
			SendBusySignal(false);
		}
		else {
			itsActiveFlag = true;
			itsLoopAudio.PlayAudio(0.1f);
			itsEffectEmitter.Play();
			SendBusySignal(true);
		}
	}

	protected override void TriggerOut() {
		if(itsActiveFlag) {
			itsActiveFlag = false;
			itsLoopAudio.StopAudio(0.1f);
			itsEffectEmitter.Stop(true,ParticleSystemStopBehavior.StopEmittingAndClear);
			SendBusySignal(false);
		}
	}

	public override bool GetStatus() { return itsActiveFlag; }
	public override int GetArmamentId() { return 94; }
	public override string GetDisplayName() { return "Wreckagenet"; }
	public override bool GetOffsetMode() { return false; }
	public override Vector4 GetActionRange() { return new Vector4(itsNetRange,180f,0f,-1f); }
	protected override int[] GetLevelTable() { return new int[] { 5, 9999, 9999, 9999, 9999 }; }
}
