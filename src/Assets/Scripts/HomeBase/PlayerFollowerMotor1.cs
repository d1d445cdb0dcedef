/*
 * Keeps this object above or below the target in x and z on each LateUpdate, holding the height it
 * took from the target in Awake, so only horizontal motion is followed.
 */
using UnityEngine;

public class PlayerFollowerMotor1 : MonoBehaviour
{
	[SerializeField] Transform	itsTarget;

	Transform	itsTransform;
	Vector3	itsFollowPosition;

	void Awake()
	{
		itsTransform	= transform;
		itsFollowPosition	= itsTarget.position;
		itsTransform.position	= itsFollowPosition;
	}

	void LateUpdate()
	{
		itsFollowPosition.x	= itsTarget.position.x;
		itsFollowPosition.z	= itsTarget.position.z;
		itsTransform.position	= itsFollowPosition;
	}
}
