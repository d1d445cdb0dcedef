/*
 * Moves a physics body in 2D from thrust and rotate inputs, and adds outside pushes and drag
 * changes to the body's own motion. Callers set inputs through SetThrust and SetRotate, and other
 * code queues force, torque and drag through the AddExternal methods. FixedUpdate turns the inputs
 * and the queued force and torque into rigidbody accelerations, then clears the queue. LateUpdate
 * applies the drag multipliers and adds gathered that frame to the cached base damping, then
 * resets them. A kinematic body hands a fifth of its queued push to a parent ThrustMotor instead
 * of moving itself.
 */
using System.Collections;
using UnityEngine;
public class ThrustMotor : MonoBehaviour {
	[SerializeField] GameObject	itsBody;
	[SerializeField] GameObject[]	itsJets;
	[SerializeField] LoopAudio	itsJetAudio1;
	[SerializeField] LoopAudio	itsJetAudio2;
	[SerializeField] float	itsMaxSpeed;
	[SerializeField] float	itsMaxThrust;
	[SerializeField] float	itsMaxRotate;
	/// <summary>
	/// Multiplies the queued external force and torque each physics step before they are applied or
	/// passed to a parent.
	/// </summary>
	[SerializeField] float	itsExternalForceRate;
	private Transform	itsTransform;
	private Rigidbody	itsRigidbody;
	private ParticleSystem[]	itsJetEmitters;
	private HingeJoint	itsBodyJoint;
	/// <summary>
	/// Spring target range for the body hinge; stays 0 unless Start finds a sprung joint turning
	/// around Y, and SetRotate skips the hinge while it is 1 or less.
	/// </summary>
	private float itsJointLimit;
	private GameObject	itsShieldObject;
	/// <summary>
	/// Thrust multiplier: 1.5 while a shield object is alive, otherwise 1.
	/// </summary>
	private float	itsShieldBoost = 1;
	private bool	isThrustDown;
	private bool	isJetActive;
	private float	itsThrust = 0;
	private float	itsRotate = 0;
	private Vector2	itsSpeed = Vector2.zero;
	/// <summary>
	/// Sum of the AddExternalForce and AddExternalTorque calls since the last physics step;
	/// FixedUpdate reads it and sets it back to zero.
	/// </summary>
	private Vector2	itsExternalForce = Vector2.zero;
	private Vector3	itsExternalTorque = Vector3.zero;
	/// <summary>
	/// Drag factors gathered during a frame. They start neutral (multiply by 1, add 0), and
	/// LateUpdate resets them to those values after each use.
	/// </summary>
	private float	itsExternalDrag = 1;
	private float	itsExternalAdrag = 1;
	private float	itsDragRate = 1;
	private float	itsAdragRate = 1;
	private float	itsExternalDragAdd = 0;
	private float	itsExternalAdragAdd = 0;
	private float	itsDragAdd = 0;
	private float	itsAdragAdd = 0;
	/// <summary>
	/// Inspector damping values are cached so that LateUpdate always scales from the originals and
	/// repeated frames do not compound.
	/// </summary>
	private float	itsBaseDrag;
	private float	itsBaseAdrag;
	private void Awake()
	{
		itsTransform = transform;
		itsRigidbody = GetComponent<Rigidbody>();
		itsBaseDrag	= itsRigidbody.linearDamping;
		itsBaseAdrag	= itsRigidbody.angularDamping;
	}
	private void Start()
	{
		int	itsJetCount = itsJets.Length;
		if (0 < itsJetCount) {
			itsJetEmitters = new ParticleSystem[itsJetCount];
			for (int n = 0;n < itsJetCount;++n) {
				itsJetEmitters[n] = itsJets[n].GetComponent<ParticleSystem>();
			}
		} else {
			itsJetEmitters = null;
		}
		itsBodyJoint = itsBody.GetComponent<HingeJoint>();
		if (itsBodyJoint) {
			if (itsBodyJoint.useSpring) {
				if (0.5 < itsBodyJoint.axis.y) {
					// A hinge with no limits uses 40 as its range.
					itsJointLimit = (itsBodyJoint.useLimits ? itsBodyJoint.limits.max : 40);
				} else {
					itsJointLimit = 0;
				}
			} else {
				itsJointLimit = 0;
			}
		} else {
			itsJointLimit = 0;
		}
	}
	private void FixedUpdate()
	{
		if (15000 < itsTransform.position.magnitude) {
			print("Check " + gameObject.name);
		}
		// Queued external push becomes the start of this step's force and torque, and the queue is
		// cleared so each push acts only once.
		Vector2	itsThrustVector = itsExternalForce * itsExternalForceRate;
		Vector3	itsRotateVector = itsExternalTorque * itsExternalForceRate;
		itsExternalForce = Vector2.zero;
		itsExternalTorque = Vector3.zero;
		// A kinematic body cannot take forces, so 20% of the push goes to the parent's motor. With
		// no parent motor it is dropped.
		if (itsRigidbody.isKinematic) {
			Transform	itsParentTransform = itsTransform.parent;
			ThrustMotor	itsParentMotor = (itsParentTransform ? itsParentTransform.GetComponent<ThrustMotor>() : null);
			if (itsParentMotor) {
				itsParentMotor.AddExternalForce(itsThrustVector * 0.2f);
				itsParentMotor.AddExternalTorque(itsRotateVector * 0.2f);
			}
		} else {
			// Stabilization
			if (Mathf.Abs(itsRigidbody.angularVelocity.z) < 0.01f) {
				// Near-zero spin is snapped to rest so the body settles instead of drifting.
				itsRigidbody.angularVelocity = Vector3.zero;
			}
			if (!isThrustDown) {
				if (0 < itsMaxSpeed && 0.001f < Mathf.Abs(itsThrust)) {
					var velocityRate = itsTransform.InverseTransformDirection(itsRigidbody.linearVelocity).y;
					// Thrust fades as speed along the body's up axis nears itsMaxSpeed in the
					// thrust direction. For example, forward thrust at half max speed gives 1 -
					// 0.5² = 0.75. At or past max speed it gives 0. Moving against the thrust
					// gives the full 1.
					var	aheadRate = (0 < itsThrust ? (0 < velocityRate ? 1 - Mathf.Clamp01(Mathf.Pow(velocityRate / itsMaxSpeed, 2)) : 1) : (velocityRate < 0 ? 1 - Mathf.Clamp01(Mathf.Pow(velocityRate / itsMaxSpeed, 2)) : 1));
					Vector2	itsNewVector = itsTransform.up * (itsThrust * aheadRate * itsShieldBoost);
					itsThrustVector += itsNewVector;
				}
				// Steers angular velocity toward the target spin (itsRotate around -forward), with
				// the difference scaled by 30. At the target spin the term adds nothing.
				itsRotateVector += (-itsTransform.forward * itsRotate - itsRigidbody.angularVelocity) * 30;
			}
			// Accelerations of 0.1 or less are skipped.
			if (0.1 < itsRotateVector.magnitude) {
				itsRigidbody.AddTorque(itsRotateVector, ForceMode.Acceleration);
			}
			if (0.1 < itsThrustVector.magnitude) {
				itsRigidbody.AddForce(itsThrustVector, ForceMode.Acceleration);
			}
		}
	}
	private void LateUpdate()
	{
		// Damping is written to the rigidbody only when the gathered factor differs from the one
		// in use, as base * rate + add.
		bool isChanged = false;
		if (itsExternalDrag != itsDragRate) {
			itsDragRate = itsExternalDrag;
			isChanged = true;
		}
		if (itsExternalDragAdd != itsDragAdd) {
			itsDragAdd = itsExternalDragAdd;
			isChanged = true;
		}
		if (isChanged) {
			itsRigidbody.linearDamping = itsBaseDrag * itsDragRate + itsDragAdd;
		}
		// Effects last only while callers re-add them each frame. Once they stop, the next
		// LateUpdate restores the base damping.
		itsExternalDrag = 1;
		itsExternalDragAdd = 0;
		isChanged = false;
		if (itsExternalAdrag != itsAdragRate) {
			itsAdragRate = itsExternalAdrag;
			isChanged = true;
		}
		if (itsExternalAdragAdd != itsAdragAdd) {
			itsAdragAdd = itsExternalAdragAdd;
			isChanged = true;
		}
		if (isChanged) {
			itsRigidbody.angularDamping = itsBaseAdrag * itsAdragRate + itsAdragAdd;
		}
		itsExternalAdrag = 1;
		itsExternalAdragAdd = 0;
	}
	public void SetThrust(float theValue)
	{
		// While thrust is down, input is ignored, but the jet effects below still follow the last
		// thrust value.
		if (!isThrustDown) {
			itsThrust = theValue * itsMaxThrust;
			// Reverse thrust runs at half strength.
			if (itsThrust < 0) {
				itsThrust *= 0.5f;
			}
		}
		if (isJetActive) {
			// The jets start above 0.2 and stop below 0.1, so thrust near one threshold does not
			// toggle them every call.
			if (itsThrust < 0.1) {
				isJetActive = false;
				if (itsJetEmitters != null) {
					foreach (ParticleSystem itsJetEmitter in itsJetEmitters) {
						itsJetEmitter.Stop();
					}
					if (itsJetAudio1) {
						itsJetAudio1.StopAudio(0.3f);
					}
					if (itsJetAudio2) {
						itsJetAudio2.StopAudio(0.3f);
					}
				}
			}
		} else {
			if (0.2 < itsThrust) {
				isJetActive = true;
				if (itsJetEmitters != null) {
					foreach (ParticleSystem itsJetEmitter in itsJetEmitters) {
						itsJetEmitter.Play();
					}
					if (itsJetAudio1) {
						itsJetAudio1.PlayAudio(0.1f);
					}
					if (itsJetAudio2) {
						itsJetAudio2.PlayAudio(0.1f);
					}
				}
			}
		}
	}
	public void SetRotate(float theValue)
	{
		if (!isThrustDown) {
			itsRotate = theValue * itsMaxRotate;
			if (1 < itsJointLimit) {
				JointSpring	spring = itsBodyJoint.spring;
				// Leans the body against the turn, up to half the joint range. With a range of 40
				// and full input 1, the target is -40, clamped to -20.
				spring.targetPosition = Mathf.Clamp(-theValue * itsJointLimit, -itsJointLimit * 0.5f, itsJointLimit * 0.5f);
				itsBodyJoint.spring = spring;
			}
		}
	}
	public void SetShieldObject(GameObject theValue)
	{
		if (theValue) {
			itsShieldObject = theValue;
			itsShieldBoost = 1.5f;
			// Stops any earlier poller so only one runs.
			StopAllCoroutines();
			StartCoroutine(ShieldTestSequence());
		} else {
			itsShieldObject = null;
			itsShieldBoost = 1;
		}
	}
	/// <summary>
	/// Every 0.2 s, drops the boost back to 1 once the shield object has been destroyed.
	/// </summary>
	private IEnumerator ShieldTestSequence()
	{
		while (true) {
			if (!itsShieldObject) {
				if (1 < itsShieldBoost) {
					itsShieldBoost = 1;
				}
			}
			yield return new WaitForSeconds(0.2f);
		}
	}
	public void AddExternalForce(Vector2 theExternalForce)
	{
		itsExternalForce += theExternalForce;
	}
	public void AddExternalTorque(Vector3 theExternalTorque)
	{
		itsExternalTorque += theExternalTorque;
	}
	public void AddExternalDrag(float theExternalDrag)
	{
		// Values of 1 or less are ignored, so these calls can only raise drag. Two calls with 2
		// and 1.5 give a multiplier of 3.
		if (1 < theExternalDrag) {
			itsExternalDrag *= theExternalDrag;
		}
	}
	public void AddExternalDragAdd(float theExternalDragAdd)
	{
		if (0 < theExternalDragAdd) {
			itsExternalDragAdd += theExternalDragAdd;
		}
	}
	public void AddExternalAdrag(float theExternalAdrag)
	{
		if (1 < theExternalAdrag) {
			itsExternalAdrag *= theExternalAdrag;
		}
	}
	public void AddExternalAdragAdd(float theExternalAdragAdd)
	{
		if (0 < theExternalAdragAdd) {
			itsExternalAdragAdd += theExternalAdragAdd;
		}
	}
	public void StopMove()
	{
		itsRigidbody.linearVelocity = Vector3.zero;
		itsRigidbody.angularVelocity = Vector3.zero;
		itsRigidbody.Sleep();
	}
	/// <summary>
	/// Returns thrust as a fraction of the maximum. Full reverse reads -0.5 because reverse is
	/// halved.
	/// </summary>
	public float GetThrust() { return itsThrust / itsMaxThrust; }
	private void LifeEnding()
	{
		// Blocks all further thrust and rotate input. Both the body and the motor keep only the
		// Z-position freeze, so they can tumble.
		isThrustDown = true;
		itsRigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
		itsBody.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
		// A random spin scaled by mass is queued as external torque, so FixedUpdate also
		// multiplies it by itsExternalForceRate. The cast to Vector2 drops the Z part.
		Vector3	itsNewTorque = (Vector2)(Random.onUnitSphere * 70 * itsRigidbody.mass);
		AddExternalTorque(itsNewTorque);
	}
	public GameObject RefBody() { return itsBody; }
}
