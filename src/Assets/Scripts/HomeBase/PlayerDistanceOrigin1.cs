/*
 * Singleton marker whose position is the origin for distance checks. GetGap subtracts a fixed
 * 18-unit radius and the margin from the straight-line distance, so a negative gap means the
 * transform is inside that radius.
 */
using UnityEngine;

public class PlayerDistanceOrigin1 : MonoBehaviour
{
	Transform	itsTransform;

	void Awake()
	{
		itsInstance	= this;
		itsTransform	= transform;
	}

	static PlayerDistanceOrigin1	itsInstance;

	public static float GetGap( Transform theTransform, float theMargin = 0.0f )
	{
		return	itsInstance.GetDistanceIn( theTransform ) - 18.0f - theMargin;
	}

	public static float GetDistance( Transform theTransform )
	{
		return	itsInstance.GetDistanceIn( theTransform );
	}

	float GetDistanceIn( Transform theTransform )
	{
		return (theTransform.position - itsTransform.position).magnitude;
	}
}
