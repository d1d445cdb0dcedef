/*
 * Bobs the child named CharacterFace up and back to its starting height; StartJump refuses a new
 * jump until the current one has landed.
 */
using System.Collections;
using UnityEngine;

public class BillboardCharacterJumper : MonoBehaviour
{
	Transform itsFace;
	Vector3 itsFacePosition;
	float itsBaseHeight;
	bool itsJumpFlag;

	void Awake()
	{
		itsFace = transform.Find("CharacterFace");
		itsFacePosition = itsFace.localPosition;
		itsBaseHeight = itsFacePosition.y;
	}

	public void StartJump()
	{
		if(!itsJumpFlag)
		{
			itsJumpFlag = true;
			StartCoroutine(JumpSequence());
		}
		else
		{
			LogHandler.DisplayLog("ERR: Jump timing overlap.");
		}
	}

	IEnumerator JumpSequence()
	{
		// Starting at 3 units per second against 22.5 of gravity, the face peaks about 0.2 units
		// up and lands after about 0.27 s; the 0.01 start lets the loop begin.
		float theJumpHeight = 0.01f;
		float theJumpSpeed = 3.0f;

		while(0 < theJumpHeight)
		{
			theJumpSpeed -= 22.5f * Time.deltaTime;
			theJumpHeight += theJumpSpeed * Time.deltaTime;
			itsFacePosition.y = itsBaseHeight + theJumpHeight;
			itsFace.localPosition = itsFacePosition;

			yield return null;
		}

		itsJumpFlag = false;
	}
}
