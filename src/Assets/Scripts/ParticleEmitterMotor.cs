/*
 * Fires a particle system from a set angle and keeps its world rotation fixed while it plays, so
 * the emission does not turn with the parent. ParticleFire locks the rotation, Update puts it back
 * every frame, and the stop callback releases it 0.02 s later. A fire request while locked is
 * refused with a log message.
 */
using UnityEngine;

public class ParticleEmitterMotor : MonoBehaviour {
	//********************************************************************
	private Transform itsTransform;
	private ParticleSystem itsParticleSystem;
	
	private Quaternion itsInitialRotation;
	private Quaternion itsStartRotation;
	
	private bool itsActiveFlag = false;

	//********************************************************************
	void Awake ()
	{
		itsTransform = transform;
		itsParticleSystem = GetComponent<ParticleSystem>();
	}
	
	//--------------------------------------------------------------------
	void Start()
	{
		itsInitialRotation = itsTransform.localRotation;
	}

	//--------------------------------------------------------------------
	void Update ()
	{
		if( itsActiveFlag ) {
			itsTransform.rotation = itsStartRotation;
		}
	}

	//********************************************************************
	public void SetRotation( float theAngle )
	{
		itsTransform.localRotation = Quaternion.Euler( 0.0f, 0.0f, theAngle );
		itsInitialRotation = itsTransform.localRotation;
	}

	//--------------------------------------------------------------------
	public void ParticleFire( float theOffset=0.0f )
	{
		if( itsActiveFlag ) {
			LogHandler.DisplayLog( "ParticleEmitterMotor: Fire timing error." );
			return;
		}

		// A non-zero offset replaces the stored angle instead of adding to it.
		if( theOffset == 0.0f ) {
			itsTransform.localRotation = itsInitialRotation;
		} else {
			itsTransform.localRotation = Quaternion.Euler( 0.0f, 0.0f, theOffset );
		}
		itsStartRotation = itsTransform.rotation;

		itsActiveFlag = true;
		// Passing false plays only this system, not its child systems.
		itsParticleSystem.Play( false );
	}
	
	//--------------------------------------------------------------------
	void OnParticleSystemStopped()
	{
		// Unity sends this when the system stops and its stop action is Callback. Until FireEnd
		// runs, ParticleFire still refuses new requests.
		Invoke( "FireEnd", 0.02f );
	}

	//--------------------------------------------------------------------
	void FireEnd()
	{
		itsActiveFlag = false;
	}
}
