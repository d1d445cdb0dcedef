/*
 * Moves grid-stepping billboard characters in lockstep from one static clock, run by the first
 * motor to wake. The clock raises a shared phase from 0 to 1 at itsMoveSpeed per second. At 0.5
 * every registered motor shows its second walking frame. At wrap-around each motor returns to the
 * first frame, finishes any move and may start a new one in StartStep. Update places a moving
 * motor along its step by the phase.
 */
using System.Collections;
using UnityEngine;

public class BillboardCharacterMotor : MonoBehaviour
{
	[SerializeField]
	int itsStandbyDirection = 2;

	static BillboardCharacterMotor[] itsInstances = new BillboardCharacterMotor[10];
	static int itsInstanceCount = 0;
	static float itsMoveSpeed = 1.0f;
	static float itsMasterPhase;

	protected static readonly Vector3[] itsMoveTable = { Vector3.forward, Vector3.right, Vector3.back, Vector3.left };

	Transform itsTransform;
	Vector3 itsPosition;

	SpriteRenderer itsFaceRenderer;
	AudioSource itsAudio;
	Sprite[] itsFaceSprites;
	int itsFaceIndex;
	int itsDirection;

	Vector3 itsMoveVector;
	bool itsMoveFlag;
	bool itsMasterInstanceFlag;

	void Awake()
	{
		if(itsInstanceCount == 0)
		{
			// マスターコルーチン開始
			itsMasterInstanceFlag = true;
			StartCoroutine(MasterClockSequence());
		}
		// モーター登録
		itsInstances[itsInstanceCount] = this;
		itsInstanceCount++;

		itsMasterPhase = 0.0f;

		itsTransform = transform;
		itsPosition = itsTransform.position;

		itsDirection = itsStandbyDirection;

		itsFaceRenderer = itsTransform.Find("CharacterFace").GetComponent<SpriteRenderer>();
		SetFaceIndex();
		itsFaceSprites = GetComponent<BillboardCharacterDresser>().GetSprites(itsFaceIndex);
		// Direction 2 maps to sprite 0 and direction 0 to sprite 2, while 1 and 3 map to
		// themselves; FaceStep adds 4 to pick the second walking frame.
		itsFaceRenderer.sprite = itsFaceSprites[(6 - itsDirection) % 4];
		itsAudio = GetComponent<AudioSource>();
	}

	IEnumerator MasterClockSequence()
	{
		float theLastPhase = 0.0f;
		// Waiting one frame lets motors that wake in the same frame register before the first
		// tick.
		yield return null;

		while(true)
		{
			itsMasterPhase += itsMoveSpeed * Time.deltaTime;
			if(1.0f < itsMasterPhase)
			{
				// The order is: reset the frame, snap finished moves, then start new steps, so
				// each new step begins from a whole-number position. The phase keeps its
				// overshoot, so 1.02 becomes 0.02.
				FaceStepAll(0);
				EndStepAll();
				itsMasterPhase = itsMasterPhase % 1.0f;
				StartStepAll();
			}
			else if((theLastPhase < 0.5f) && (0.5f <= itsMasterPhase))
			{
				FaceStepAll(1);
			}
			theLastPhase = itsMasterPhase;

			yield return null;
		}
	}

	void Update()
	{
		if(itsMoveFlag)
		{
			itsTransform.position = itsPosition + itsMoveVector * itsMasterPhase;
		}

		SubUpdate();
	}

	protected virtual void SubUpdate()
	{
	}

	void OnDisable()
	{
		if(itsMasterInstanceFlag)
		{
			StopAllCoroutines();
			// Resetting the count lets the next motor to wake become master and fill the array
			// from the start.
			itsInstanceCount = 0;
		}
	}

	void FaceStepAll(int theStepPhase)
	{
		for(int i = 0; i < itsInstanceCount; i++)
		{
			itsInstances[i].FaceStep(theStepPhase);
		}
	}

	void FaceStep(int theStepPhase)
	{
		if(itsMoveFlag) itsAudio?.Play();

		itsFaceRenderer.sprite = itsFaceSprites[((6 - itsDirection) % 4) + theStepPhase * 4];
	}

	void StartStepAll()
	{
		for(int i = 0; i < itsInstanceCount; i++)
		{
			itsInstances[i].StartStep();
		}
	}

	protected virtual void StartStep() {}

	void EndStepAll()
	{
		for(int i = 0; i < itsInstanceCount; i++)
		{
			itsInstances[i].EndStepIn();
		}
	}

	void EndStepIn()
	{
		if(itsMoveFlag)
		{
			itsPosition += itsMoveVector;
			itsPosition.x = Mathf.Round(itsPosition.x);
			itsPosition.z = Mathf.Round(itsPosition.z);
			itsTransform.position = itsPosition;
			itsMoveFlag = false;
		}

		EndStep();
	}

	protected virtual void EndStep() {}

	protected void StartMove(Vector3 theMoveVector)
	{
		itsMoveVector = theMoveVector;
		itsMoveFlag = true;
	}

	public void ResetStandbyDirection()
	{
		itsStandbyDirection = itsDirection;
	}

	protected void SetDirection(int theValue)
	{
		itsDirection = theValue;
	}

	protected void ResetDirection()
	{
		itsDirection = itsStandbyDirection;
	}

	public int RefDirection()
	{
		return itsDirection;
	}

	protected void SetPosition(int thePosX, int thePosZ)
	{
		itsPosition.x = thePosX;
		itsPosition.z = thePosZ;
		itsTransform.position = itsPosition;
	}

	protected Vector3 RefPosition()
	{
		return itsPosition;
	}

	public static void SetMoveSpeed(int theMoveSpeedIndex)
	{
		// Index 0 gives one step per second, 1 gives 1.5 and 2 gives 2.
		itsMoveSpeed = 1.0f + theMoveSpeedIndex * 0.5f;
	}

	protected virtual void SetFaceIndex() {}

	protected void Appear()
	{
		itsPosition.y = 0.0f;
		itsTransform.position = itsPosition;
	}

	protected void Disappear()
	{
		// Dropping the motor below the scene hides it but keeps it registered and ticking on the
		// shared clock.
		itsPosition.y = -100.0f;
		itsTransform.position = itsPosition;
	}
}
