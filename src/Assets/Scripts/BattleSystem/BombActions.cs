/*
 * Defines the concrete bomb warheads for the battle system. Each subclass of WarheadAction only
 * picks its fuse numbers in SetupFuse and its sound and particle burst in FireSequence. The base
 * class handles sensing, arming and destruction. SetupFuse runs once the warhead has a parent, and
 * the base class turns the front and back reach into a sensing sphere. Subclasses that call
 * UnlockFuse there arm themselves at once; the others stay locked until UnlockFuse is called
 * later. FireSequence starts the audio, then plays named child particle emitters one frame apart.
 * The starball warhead also spawns sixteen StarballShellController shells that fly, home on the
 * Player-tagged object, stick to what they hit and deal damage for five seconds.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class BombBarrelBodyAction : WarheadAction
{
	/// <summary>
	/// A front and back reach of 25 gives a sensing sphere of radius 25 with zero offset, and an
	/// angle of 180 skips the cone test. UnlockFuse is not called here, so the warhead stays locked
	/// until something else calls it. Once unlocked, it arms after 1 s and goes off on its own 3 s
	/// after unlocking.
	/// </summary>
	protected override void SetupFuse() 
	{ 
        itsSensorFront = 25.0f; itsSensorBack = 25.0f; itsSensorAngle = 180.0f; itsHoldDelay = 1.0f; itsLifeDelay =  3.0f;
	}
	/// <summary>
	/// Runs inside the base WarheadAction sequence after detonation, and each yield spaces the
	/// emitters one frame apart. Find yields null for a missing child, so the prefab must contain
	/// FireEmitter1 to FireEmitter3.
	/// </summary>
	protected override IEnumerator FireSequence() 
	{
		itsAudioSource.Play();
		yield return null;
		itsTransform.Find("FireEmitter1").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter2").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter3").GetComponent<ParticleSystem>().Play();
	}
}

public class BombBarrelHeadAction : WarheadAction
{
	protected override void SetupFuse() 
	{ 
        // A front of 1 and back of 0 give a radius of 0.5 pushed 0.5 ahead along the host's
        // motion, so only near contact in front is sensed. The 60 s life delay is the timed
        // fallback once the warhead is unlocked.
        itsSensorFront = 1.0f; itsSensorBack = 0.0f; itsSensorAngle = 180.0f; itsHoldDelay = 0.1f; itsLifeDelay = 60.0f;
	}
	protected override IEnumerator FireSequence() 
	{
		itsAudioSource.Play();
		yield return null;
		itsTransform.Find("FireEmitter1").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter2").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter3").GetComponent<ParticleSystem>().Play();
	}
}

public class BombBlackbombAction : WarheadAction
{ 
	protected override void SetupFuse() 
	{ 
        // A front of 10 and back of 30 give radius 20 with offset -10, so while moving the sphere
        // sits 10 units behind the warhead. The 75 degree cone counts a collider only if its
        // position, in the warhead's local space, lies within 75 degrees of local up. UnlockFuse
        // arms it right away: active after 0.2 s, and fired by the timer 0.5 s after setup.
        itsSensorFront = 10.0f; itsSensorBack = 30.0f; itsSensorAngle = 75.0f; itsHoldDelay = 0.2f; itsLifeDelay = 0.5f; UnlockFuse();
	}
	protected override IEnumerator FireSequence() 
	{
		itsAudioSource.Play();
		yield return null;
		itsTransform.Find("FireEmitter1").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter2").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter3").GetComponent<ParticleSystem>().Play();
	}
}

public class BombClusterAction : WarheadAction
{
	protected override void SetupFuse() 
	{ 
        // With an infinite life delay there is no timed detonation. Once unlocked from outside,
        // only the 30 unit sensor or SelfFire, which pulls the life time earlier, sets it off.
        itsSensorFront = 30.0f; itsSensorBack = 30.0f; itsSensorAngle = 180.0f; itsHoldDelay = 0.1f; itsLifeDelay = float.PositiveInfinity;
	}
	protected override IEnumerator FireSequence() 
	{
		itsAudioSource.Play();
		yield return null;
		itsTransform.Find("FireEmitter1").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter2").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter3").GetComponent<ParticleSystem>().Play();
	}
}

public class BombCornetAction : WarheadAction
{
	protected override void SetupFuse() 
	{ 
        // A 20 degree cone with 25 reach makes a narrow trigger around local up. It unlocks at
        // setup, arms after 1 s and has no timer.
        itsSensorFront = 25.0f; itsSensorBack = 25.0f; itsSensorAngle = 20.0f; itsHoldDelay = 1.0f; itsLifeDelay = float.PositiveInfinity; UnlockFuse();
	}
	protected override IEnumerator FireSequence() 
	{
		itsAudioSource.Play();
		yield return null;
		itsTransform.Find("FireEmitter1").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter2").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter3").GetComponent<ParticleSystem>().Play();
		yield return null;
		// Same frame-by-frame pattern, extended to a fourth emitter.
		itsTransform.Find("FireEmitter4").GetComponent<ParticleSystem>().Play();
	}
}

public class BombFarthestfearAction : WarheadAction
{
	protected override void SetupFuse() 
	{ 
        // A hold delay of 0.03 s arms it almost immediately after UnlockFuse, which this class
        // leaves to an outside caller.
        itsSensorFront = 20.0f; itsSensorBack = 20.0f; itsSensorAngle = 180.0f; itsHoldDelay = 0.03f; itsLifeDelay = float.PositiveInfinity;
	}
	protected override IEnumerator FireSequence() 
	{
		itsAudioSource.Play();
		yield return null;
		itsTransform.Find("FireEmitter1").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter2r").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter2g").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter2b").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter3").GetComponent<ParticleSystem>().Play();
	}
}

public class BombFisherAction : WarheadAction
{
	protected override void SetupFuse() 
	{ 
        itsSensorFront = 25.0f; itsSensorBack = 25.0f; itsSensorAngle = 180.0f; itsHoldDelay = 1.0f; itsLifeDelay = float.PositiveInfinity; UnlockFuse();
	}
	protected override IEnumerator FireSequence() 
	{
		itsAudioSource.Play();
		yield return null;
		itsTransform.Find("FireEmitter1").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter2").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter3").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter4").GetComponent<ParticleSystem>().Play();
	}
}

public class BombMaelstromAction : WarheadAction
{
	protected override void SetupFuse() 
	{ 
        // Radius 5 with a 0.8 s hold and a 1.2 s life leaves a 0.4 s window of sensing before the
        // timer fires it anyway.
        itsSensorFront = 5.0f; itsSensorBack = 5.0f; itsSensorAngle = 180.0f; itsHoldDelay = 0.8f; itsLifeDelay = 1.2f; UnlockFuse();
	}
	protected override IEnumerator FireSequence() 
	{
		itsAudioSource.Play();
		yield return null;
		itsTransform.Find("FireEmitter1").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter2").GetComponent<ParticleSystem>().Play();
	}
}

public class BombMushroomAction : WarheadAction
{
	protected override void SetupFuse() 
	{ 
        itsSensorFront = 20.0f; itsSensorBack = 20.0f; itsSensorAngle = 180.0f; itsHoldDelay = 1.0f; itsLifeDelay = float.PositiveInfinity; UnlockFuse();
	}
	protected override IEnumerator FireSequence() 
	{
		itsAudioSource.Play();
		yield return null;
		itsTransform.Find("FireEmitter1").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter2").GetComponent<ParticleSystem>().Play();
	}
}

public class BombPopseedAction : WarheadAction 
{ 
	protected override void SetupFuse() 
	{ 
        // A front of 2.5 and back of 7.5 give radius 5 shifted 2.5 behind the warhead. The 0.3 s
        // hold and 0.8 s life leave 0.5 s of sensing in a 135 degree cone.
        itsSensorFront = 2.5f; itsSensorBack = 7.5f; itsSensorAngle = 135.0f; itsHoldDelay = 0.3f; itsLifeDelay = 0.8f;  UnlockFuse();
	}
	protected override IEnumerator FireSequence() 
	{
		itsAudioSource.Play();
		yield return null;
		itsTransform.Find("FireEmitter1").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter2").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter3").GetComponent<ParticleSystem>().Play();
	}
}

/// <summary>
/// Drives one shell launched by the starball warhead. The shell dashes straight, then homes, sticks
/// to the first collider its ray finds, and then deals repeated damage through that collider's
/// DamageDetector.
/// </summary>
public class StarballShellController : MonoBehaviour
{
	/// <summary>
	/// Static, so the Player lookup done by the first shell is shared by every shell. A destroyed
	/// target tests false under Unity's object check, so the next shell's Start searches again.
	/// </summary>
	static Transform itsTargetTransform = null;
	Transform itsTransform;
	AudioSource itsAudio;
	ParticleSystem itsEffectEmitter;

	/// <summary>
	/// Speed is in units per second. itsPower scales the direction vector passed to HitRadius.
	/// </summary>
	[SerializeField] float itsSpeed;
	[SerializeField] float itsPower;

	void Awake()
	{
		itsTransform = transform;
		itsAudio = GetComponent<AudioSource>();
	}
	void Start()
	{
		if(!itsTargetTransform) {
			GameObject theObject = GameObject.FindWithTag("Player");
			if(theObject) itsTargetTransform = theObject.transform;
		}
		// The shell needs a child named EffectEmitter. That child copies the shell's layer, which
		// the spawning warhead sets right after Instantiate and so before Start runs.
		itsEffectEmitter = itsTransform.Find("EffectEmitter").GetComponent<ParticleSystem>();
		itsEffectEmitter.gameObject.layer = gameObject.layer;
		StartCoroutine(FireSequence());
	}
	IEnumerator FireSequence()
	{ 
		Collider theStickTarget = null;
		// Only x and y of the facing are kept, so the raycasts and homing all work in the XY
		// plane.
		Vector2 theVelocity = itsTransform.up * itsSpeed;
		yield return null;

		float theStartTime = Time.time;
		// For the first 0.05 s the shell flies straight along local up. Each frame casts a ray
		// three frames' worth of travel ahead. On a hit it snaps to the hit point and becomes a
		// child of that collider's transform, so it moves with it.
		while(Time.time - theStartTime < 0.05f && !theStickTarget) {
			if(Physics.Raycast(itsTransform.position, theVelocity, out RaycastHit theRayHit, theVelocity.magnitude * 3.0f * Time.deltaTime)) {
				theStickTarget    = theRayHit.collider;
				itsAudio.Play();
				itsTransform.position = theRayHit.point;
				itsTransform.parent   = theRayHit.collider.transform;  
			} else itsTransform.Translate(Vector2.up * itsSpeed * Time.deltaTime);

			yield return null;
		}
		if(!theStickTarget) {
			// Clears any parent before homing, because translation from here on is in world space.
			itsTransform.parent = null;
			// Homing runs until 1.2 s after launch. Each frame adds 15% of speed toward the
			// target, then rescales to full speed. Example: at speed 10 heading (10,0) with the
			// target straight above, (10,1.5) rescales to about (9.89,1.48), a turn of roughly 8.5
			// degrees per frame. Without a target the shell flies straight.
			while(Time.time - theStartTime < 1.2f && !theStickTarget) {
				if(Physics.Raycast(itsTransform.position, theVelocity, out RaycastHit theRayHit, theVelocity.magnitude * 3.0f * Time.deltaTime)) {
					theStickTarget    = theRayHit.collider;
					itsAudio.Play();
					itsTransform.position = theRayHit.point;
					itsTransform.parent   = theRayHit.collider.transform;  
				} else {
					if(itsTargetTransform) {
						theVelocity = (theVelocity + (Vector2)(itsTargetTransform.position - itsTransform.position).normalized * itsSpeed * 0.15f).normalized * itsSpeed;
					}
					itsTransform.Translate(theVelocity * Time.deltaTime, Space.World);
				}
				yield return null;
			}
		}
		// A shell that hit nothing, or hit a collider without a DamageDetector, skips damage and
		// goes straight to cleanup.
		DamageDetector theDamageDetector = theStickTarget ? theStickTarget.GetComponent<DamageDetector>() : null;
		if(theDamageDetector) {
			// One hit with a second argument of 0, then a hit with 1 on every frame for 5 s. The
			// vector points from the shell to the struck object's centre and is scaled by
			// itsPower, so the number of hits depends on frame rate.
			theDamageDetector.HitRadius(itsPower * (theStickTarget.transform.position - itsTransform.position).normalized, 0, false);
			yield return null;
			theStartTime = Time.time;
			while(Time.time - theStartTime < 5.0f) {
				theDamageDetector.HitRadius(itsPower * (theStickTarget.transform.position - itsTransform.position).normalized, 1, false);
				yield return null;
			}
		}

		// Stopping the emitter and waiting 0.6 s lets the existing particles play out before the
		// shell is destroyed.
		itsEffectEmitter.Stop();
		yield return new WaitForSeconds(0.6f);
		Destroy(gameObject);
	}
}

public class BombStarballAction : WarheadAction
{
	[SerializeField] GameObject itsStarballShellPrefab;

	protected override void SetupFuse() 
	{ 
        itsSensorFront = 30.0f; itsSensorBack = 30.0f; itsSensorAngle = 180.0f; itsHoldDelay = 1.0f; itsLifeDelay = float.PositiveInfinity;
	}
	protected override IEnumerator FireSequence() 
	{
		itsAudioSource.Play();
		yield return null;
		itsTransform.Find("FireEmitter1").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter2").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter3").GetComponent<ParticleSystem>().Play();
		
		// Spawns eight pairs at 45 degree steps, each pair set 7.5 degrees either side of its
		// step: -7.5 and 7.5, then 37.5 and 52.5, up to 307.5 and 322.5 around the warhead's Z
		// axis. The shells get no parent, so they do not add to the warhead's child count, and
		// each takes the warhead's layer.
		for(int i = 0; i < 8; i++) {
			GameObject theShellL = Instantiate(itsStarballShellPrefab, itsTransform.position, itsTransform.rotation);
			theShellL.transform.Rotate(Vector3.forward * (i * 45.0f -  7.5f));
			theShellL.layer = gameObject.layer;
			GameObject theShellR = Instantiate(itsStarballShellPrefab, itsTransform.position, itsTransform.rotation);
			theShellR.transform.Rotate(Vector3.forward * (i * 45.0f +  7.5f));
			theShellR.layer = gameObject.layer;
		}
	}
}

public class BombStarmineAction : WarheadAction
{
	protected override void SetupFuse() 
	{ 
        itsSensorFront = 20.0f; itsSensorBack = 20.0f; itsSensorAngle = 180.0f; itsHoldDelay = 1.0f; itsLifeDelay = float.PositiveInfinity; UnlockFuse();
	}
	protected override IEnumerator FireSequence() 
	{
		itsAudioSource.Play();
		yield return null;
		itsTransform.Find("FireEmitter1").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter2").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter3").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter4").GetComponent<ParticleSystem>().Play();
	}
}

public class BombSurpriseAction : WarheadAction
{
	protected override void SetupFuse() 
	{ 
        itsSensorFront = 30.0f; itsSensorBack = 30.0f; itsSensorAngle = 180.0f; itsHoldDelay = 1.0f; itsLifeDelay = float.PositiveInfinity; UnlockFuse();
	}
	protected override IEnumerator FireSequence() 
	{
		itsAudioSource.Play();
		yield return null;
		itsTransform.Find("FireEmitter1").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter2a").GetComponent<ParticleSystem>().Play();
		itsTransform.Find("FireEmitter2b").GetComponent<ParticleSystem>().Play();
		itsTransform.Find("FireEmitter2c").GetComponent<ParticleSystem>().Play();
		itsTransform.Find("FireEmitter2d").GetComponent<ParticleSystem>().Play();
		// The four FireEmitter2 parts start in the same frame, and then a 0.1 s pause comes before
		// FireEmitter3.
		yield return new WaitForSeconds(0.1f);
		itsTransform.Find("FireEmitter3").GetComponent<ParticleSystem>().Play();
		yield return null;
		itsTransform.Find("FireEmitter4").GetComponent<ParticleSystem>().Play();
	}
}
