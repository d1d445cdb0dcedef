/*
 * On the first of three ending messages, lets a particle system outlive its parent. If particles
 * are still alive, it stops emission, sets the object to be destroyed once they finish, and
 * detaches it from the parent.
 */
using UnityEngine;

public class ParticleCleaner : MonoBehaviour {
	//********************************************************************
	private bool isCleanerActive;
	
	//********************************************************************
	void LifeOver()
	{
		if( !isCleanerActive) {
			isCleanerActive = true;
			ParticleClean();
		}
	}

	//--------------------------------------------------------------------
	void BombActivate()
	{
		if( !isCleanerActive) {
			isCleanerActive = true;
			ParticleClean();
		}
	}

	//--------------------------------------------------------------------
	void LeaveForHome()
	{
		if( !isCleanerActive) {
			isCleanerActive = true;
			ParticleClean();
		}
	}

	//--------------------------------------------------------------------
	void ParticleClean()
	{
		ParticleSystem theParticle = GetComponent<ParticleSystem>();
		// With no live particles nothing happens, and the object is left under its parent.
		if( theParticle && 0 < theParticle.particleCount ) {
			ParticleSystem.MainModule data = theParticle.main;
			data.stopAction = ParticleSystemStopAction.Destroy;
			theParticle.Stop();

			transform.parent = null;
		}
	}
}
