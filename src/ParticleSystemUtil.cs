/*
 * Static helpers that change a ParticleSystem's emission, shape and collision modules. Unity's
 * module structs write through to the system, so setting a property on the local copy takes
 * effect.
 */
using UnityEngine;

public class ParticleSystemUtil
{
    public static void StopAndClear( ParticleSystem theParticleSystem, bool theWithChildrenFlag = true )
    {
        theParticleSystem.Stop( theWithChildrenFlag, ParticleSystemStopBehavior.StopEmittingAndClear );
    }

    public static void SetBurst( ParticleSystem theParticleSystem, int theMinCount, int theMaxCount )
    {
        var emission    = theParticleSystem.emission;
        // Only burst 0 is edited, so the system needs at least one burst; the burst is a copy and
        // has to be written back with SetBurst.
        var burst       = emission.GetBurst( 0 );
        burst.minCount  = ( short )theMinCount;
        burst.maxCount  = ( short )theMaxCount;
        emission.SetBurst( 0, burst );
    }

    public static void SetBurst( ParticleSystem theParticleSystem, int theCount )
    {
        SetBurst( theParticleSystem, theCount, theCount );
    }

    public static void SetShapePosition(ParticleSystem theParticleSystem, Vector3 thePosition)
    {
        var shape   = theParticleSystem.shape;
        shape.position = thePosition;
    }

    public static void SetCollisionLayer(ParticleSystem theParticleSystem, LayerMask theLayer)
    {
        var collision = theParticleSystem.collision;
        collision.collidesWith = theLayer;
    }

    public static void SetMesh(ParticleSystem theParticleSystem, Mesh theMesh)
    {
		var shape = theParticleSystem.shape;
		// With any other shape type, the mesh is ignored.
		if(shape.shapeType == ParticleSystemShapeType.Mesh)
		{
	        shape.mesh = theMesh;
		}
    }
}
