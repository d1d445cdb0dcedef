/*
 * After StartTest, a coroutine polls the gap to PlayerDistanceOrigin1 without end. It fires the
 * sight-in callback when the gap turns negative and the sight-out callback when it turns
 * non-negative again, and only on those changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerDistanceTest1 : MonoBehaviour
{
	[SerializeField] private float	itsMargin;

	System.Action	itsSightInSignal;
	System.Action	itsSightOutSignal;

	public void StartTest( System.Action theSightInSignal, System.Action theSightOutSignal )
	{
		itsSightInSignal	= theSightInSignal;
		itsSightOutSignal	= theSightOutSignal;
		StartCoroutine( TestSequence() );
	}

	IEnumerator TestSequence()
	{
		Transform	theTransform		= transform;
		// Starts as out of sight, so sight-out can fire only after an earlier sight-in.
		bool		theSightInFlag		= false;

		// A random delay of 0.05 to 0.15 s offsets the first check.
		yield return new WaitForSeconds( Random.Range( 0.05f, 0.15f ) );

		while( true )
		{
			float	theDistanceGap	= PlayerDistanceOrigin1.GetGap( theTransform, itsMargin );
			bool	theSightFlag	= (theDistanceGap < 0.0f);
			if( theSightFlag != theSightInFlag )
			{
				if( theSightFlag )
				{
					theSightInFlag = true;
					itsSightInSignal();
				}
				else
				{
					theSightInFlag = false;
					itsSightOutSignal();
				}
			}
			// Far objects are polled less often; a gap of 6 waits (6 - 0.5) * 0.2 = 1.1 s, and
			// within 1 unit the check runs every frame.
			if( 1.0f < theDistanceGap )
			{
				yield return new WaitForSeconds( (theDistanceGap-0.5f) * 0.2f );
			}
			else
			{
				yield return null;
			}
		}
	}
}
