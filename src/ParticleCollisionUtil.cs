/*
 * Copies the collision events a particle system recorded against one target GameObject into an
 * array sized to the hit count, and returns null rather than an empty array when there were none.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticleCollisionUtil
{
	public static ParticleCollisionEvent[] GetEvents( ParticleSystem theParticleSystem, GameObject theTarget )
	{
		ParticleCollisionEvent[] itsRetValue = null;
		var collisionEvents     = new List<ParticleCollisionEvent>( theParticleSystem.GetSafeCollisionEventSize() );
		int hitCount            = theParticleSystem.GetCollisionEvents( theTarget, collisionEvents );
		if( 0 < hitCount )
		{
			itsRetValue = new ParticleCollisionEvent[hitCount];
			for( var i = 0; i < hitCount; i++ )
			{
				itsRetValue[i] = collisionEvents[i];
			}
		}

		return itsRetValue;
	}
}
