/*
 * Base fuse and detonation logic shared by the bomb warheads. A coroutine waits until the warhead
 * has a parent, lets the subclass set its fuse numbers and finds the host EnemyController or
 * ShellController. It then steps through the phases. LOCK lasts until UnlockFuse and HOLD until
 * the hold delay passes. In ACTIVE, Update senses nearby colliders and watches the life timer. BOM
 * follows a trigger, then the subclass FireSequence runs, then CLEAN, then self-destruction once
 * children and audio finish. The private handlers LifeEnding, ImpactOccurred and TerminalClear
 * alter this flow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

interface IBattleObjectMark
{
	public bool TestMark() { return true; }
}

public class WarheadAction : MonoBehaviour
{
	protected Transform itsTransform;
	protected AudioSource itsAudioSource;
	Transform itsHostTransform;
	Rigidbody itsHostRigidbody;

	/// <summary>
	/// Declaration order matters, because UnlockFuse compares phases with &lt;.
	/// </summary>
	enum enumWarheadPhase
	{
		INIT, LOCK, HOLD, ACTIVE, BOM, CLEAN
	}
	enumWarheadPhase itsPhase;

	/// <summary>
	/// Derived in WarheadSequence: the range is the mean of front and back reach, and the offset is
	/// half their difference. For example, front 10 and back 30 give radius 20 centred 10 units
	/// behind along the host's motion.
	/// </summary>
	float itsSensorRange;
	float itsSensorOffset;
	protected float itsSensorFront;
	protected float itsSensorBack;
	protected float itsSensorAngle;

	float itsHoldTime;
	float itsLifeTime;

	/// <summary>
	/// LifeEnding clears this flag. Once it is false, Update stops sensing and WarheadSequence
	/// skips FireSequence and self-destruction.
	/// </summary>
	bool  itsLifeFlag = true;

	protected float itsHoldDelay;
	protected float itsLifeDelay;

	void Awake()
	{
		itsTransform   = transform;
		itsAudioSource = GetComponent<AudioSource>();
		itsPhase = enumWarheadPhase.LOCK;
	}
	void Start()
	{
		StartCoroutine(WarheadSequence());
	}
	IEnumerator WarheadSequence()
	{ 
		yield return new WaitUntil(() => itsTransform.parent != null);
		SetupFuse();
		itsSensorRange    = (itsSensorFront + itsSensorBack) * 0.5f; 
		itsSensorOffset   = (itsSensorFront - itsSensorBack) * 0.5f; 
		itsHostTransform  = GetComponentInParent<EnemyController>()?.transform;
		if(itsHostTransform == null) itsHostTransform = GetComponentInParent<ShellController>()?.transform;
		// Requires an EnemyController or ShellController somewhere in the parent chain.
		itsHostRigidbody  = itsHostTransform.GetComponent<Rigidbody>();
		yield return new WaitUntil(() => itsPhase == enumWarheadPhase.HOLD);
		yield return new WaitUntil(() => itsHoldTime <= Time.time);
		itsPhase = enumWarheadPhase.ACTIVE;
		yield return new WaitUntil(() => itsPhase == enumWarheadPhase.BOM);
		if(itsLifeFlag) {
			// Running the subclass FireSequence inline means CLEAN starts only after its last
			// step.
			yield return FireSequence();
			itsPhase = enumWarheadPhase.CLEAN;
			while(0 < itsTransform.childCount) yield return new WaitForSeconds(1.0f);
			if(itsAudioSource) while(itsAudioSource.isPlaying) yield return new WaitForSeconds(1.0f);
			Destroy(gameObject);
		}
	}
	protected virtual IEnumerator FireSequence()
	{
		yield return null;
	}
	void Update()
	{
		if(itsPhase == enumWarheadPhase.ACTIVE && itsLifeFlag) {
			bool theFlag = false;
			if(0.0f < itsSensorRange) {
				Collider[] theCollider = null;
				if(itsHostRigidbody) {
					Vector3 theVelocity = itsHostRigidbody.linearVelocity;
					// Above 1 unit/s the sphere shifts by the offset along the direction of
					// travel, plus two frames of travel. For example, offset 0 at speed 20 and 60
					// fps moves it about 0.67 units ahead. Without a host Rigidbody nothing is
					// sensed, and only the life timer can fire.
					if(1.0f < theVelocity.magnitude) {
						Vector3 theDirection = theVelocity.normalized * itsSensorOffset + theVelocity * (Time.deltaTime * 2);
						theCollider = Physics.OverlapSphere(itsTransform.position + theDirection, itsSensorRange);
					} else theCollider = Physics.OverlapSphere(itsTransform.position, itsSensorRange);
				}
				if(theCollider != null && 0 < theCollider.Length) {
					Transform theHostTransform;
					foreach(Collider theHit in theCollider) {
						theHostTransform = theHit.GetComponentInParent<EnemyController>()?.transform;
						if(theHostTransform == null) theHostTransform = theHit.GetComponentInParent<ShellController>()?.transform;
						// Colliders under the warhead's own host are ignored, while colliders with
						// no host or another host count.
						if(!theHostTransform || theHostTransform != itsHostTransform) {
							if(itsSensorAngle < 180.0f) {
								if(Vector3.Angle(itsTransform.InverseTransformPoint(theHit.transform.position), Vector3.up) < itsSensorAngle) theFlag = true;
							} else theFlag = true;
						}
					}
				}
			}
			if(itsLifeTime < Time.time) theFlag = true;
			if(theFlag) {
				itsPhase = enumWarheadPhase.BOM;
				// The host gets BombActivate first. The warhead then moves under the enemy space
				// so that destroying the host does not destroy it too.
				itsHostTransform.BroadcastMessage("BombActivate", SendMessageOptions.DontRequireReceiver);
				itsTransform.parent = BattleFieldController.itsEnemySpace;
				Destroy(itsHostTransform.gameObject);
			}
		}
	}
	void LifeEnding()
	{
		itsLifeFlag = false;
	}
	void ImpactOccurred()
	{
		SelfFire(0.0f);
	}
	/// <summary>
	/// Works only in HOLD or ACTIVE. Zeroing the hold time ends the hold at once, and Min means the
	/// life time can only move earlier.
	/// </summary>
	public void SelfFire(float theDelay)
	{
		if(itsPhase == enumWarheadPhase.HOLD || itsPhase == enumWarheadPhase.ACTIVE) {
			itsHoldTime = 0.0f;
			itsLifeTime = Mathf.Min(Time.time + theDelay, itsLifeTime);
		}
	}
	void TerminalClear()
	{
		if(itsPhase == enumWarheadPhase.BOM || itsPhase == enumWarheadPhase.CLEAN) Destroy(gameObject);
	}
	public void UnlockFuse()
	{
		// Works only from INIT or LOCK, so repeated calls do not restart the timers.
		if(itsPhase < enumWarheadPhase.HOLD) {
			itsPhase    = enumWarheadPhase.HOLD;
			itsHoldTime = Time.time + itsHoldDelay;
			itsLifeTime = Time.time + itsLifeDelay;
		}
	}
	/// <summary>
	/// With the defaults, zero reach turns sensing off and infinite delays never arm. A plain
	/// WarheadAction fires only after UnlockFuse followed by SelfFire.
	/// </summary>
	protected virtual void SetupFuse()
	{
        itsSensorFront = 0.0f;
        itsSensorBack  = 0.0f;
        itsSensorAngle = 180.0f;
        itsHoldDelay   = float.PositiveInfinity;
        itsLifeDelay   = float.PositiveInfinity;
	}
}
