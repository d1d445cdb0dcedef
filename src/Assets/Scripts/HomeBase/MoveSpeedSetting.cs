/*
 * Lets the player change the character walk speed in steps from 0 to 8 with WalkUp and WalkDown,
 * and store the current step as the default with WalkFix. Every change is passed to
 * BillboardCharacterMotor. Each accepted press shows a dial for itsHoldTime seconds, with the mark
 * turned to the default speed and the pointer to the current one. Input is read only while
 * HomeBaseController reports operation available, and the dial is hidden as soon as it is not.
 * GameStatusOpend loads the saved speed, clamped to 0 to 8, and WalkFix writes it back.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveSpeedSetting : MonoBehaviour
{
	[SerializeField] private float	itsHoldTime;

	Vector3	itsMarkEuler	= Vector3.zero;
	Vector3	itsPointerEuler	= Vector3.zero;

	GameObject	itsFrameObject;
	Transform	itsMarkTransform;
	Transform	itsPointerTransform;

	GameStatusHolder	itsStatusHolder;

	int		itsDefaultSpeed;
	int		itsCurrentSpeed;
	float		itsDisplayLimit;
	bool		itsDisplayFlag;

	void Awake()
	{
		Transform		theFrame	= transform.Find( "MoveSpeedFrame" );
		Sprite[]		theSprite	= GameSpriteProvider1.GetMoveSpeed();

		itsFrameObject	= theFrame.gameObject;
		itsMarkTransform	= theFrame.Find( "MoveSpeedMark" );
		itsPointerTransform	= theFrame.Find( "MoveSpeedPointer" );

		theFrame.GetComponent<Image>().sprite		= theSprite[0];
		itsMarkTransform.GetComponent<Image>().sprite	= theSprite[2];
		itsPointerTransform.GetComponent<Image>().sprite	= theSprite[1];

		itsFrameObject.SetActive( false );
		// Starts at speed 4 until GameStatusOpend supplies a saved value.
		itsDefaultSpeed = 4;
		itsCurrentSpeed = itsDefaultSpeed;
		BillboardCharacterMotor.SetMoveSpeed( itsCurrentSpeed );
	}

	void Update()
	{
		if( HomeBaseController.RefOperationAvail() )
		{
			if( !Input.GetButton( "void" ) )
			{
				bool	theSpeedFlag	= false;

				if( Input.GetButtonDown( "WalkUp" ) )
				{
					if( itsCurrentSpeed < 8 )
					{
						AudioClipPlayer1.PlayMoveSpeedUp();
						itsCurrentSpeed++;
						BillboardCharacterMotor.SetMoveSpeed( itsCurrentSpeed );
					}
					// Set even at the limit, so pressing at speed 8 or 0 still shows the dial.
					theSpeedFlag = true;
				}
				else if( Input.GetButtonDown( "WalkDown" ) )
				{
					if( 0 < itsCurrentSpeed )
					{
						AudioClipPlayer1.PlayMoveSpeedDn();
						itsCurrentSpeed--;
						BillboardCharacterMotor.SetMoveSpeed( itsCurrentSpeed );
					}
					theSpeedFlag = true;
				}
				else if( Input.GetButtonDown( "WalkFix" ) )
				{
					if( itsCurrentSpeed != itsDefaultSpeed )
					{
						AudioClipPlayer1.PlayMoveSpeedFix();
						itsDefaultSpeed = itsCurrentSpeed;
						if( itsStatusHolder != null )
						{
							itsStatusHolder.SetWalkSpeed( itsDefaultSpeed );
						}
						// WalkFix shows the dial only when the default actually changed.
						theSpeedFlag = true;
					}
				}
				if( theSpeedFlag )
				{
					// Each step is 30 degrees, with speed 4 at 0 degrees; for example, speed 8
					// gives -120 and speed 0 gives +120.
					itsMarkEuler.z	 = (4-itsDefaultSpeed) * 30.0f;
					itsMarkTransform.localEulerAngles = itsMarkEuler;
					itsPointerEuler.z	 = (4-itsCurrentSpeed) * 30.0f;
					itsPointerTransform.localEulerAngles = itsPointerEuler;
					itsFrameObject.SetActive( true );
					itsDisplayLimit	= Time.time + itsHoldTime;
					itsDisplayFlag	= true;
				}
			}
		}
		else if( itsDisplayFlag )
		{
			itsFrameObject.SetActive( false );
			itsDisplayLimit	= 0.0f;
			itsDisplayFlag	= false;
		}
		// Each new press pushes itsDisplayLimit forward, so the dial hides itsHoldTime seconds
		// after the last press.
		if( itsDisplayFlag )
		{
			if( itsDisplayLimit <= Time.time )
			{
				itsFrameObject.SetActive( false );
				itsDisplayLimit	= 0.0f;
				itsDisplayFlag	= false;
			}
		}
	}

	public void GameStatusOpend( GameStatusHolder theStatusHolder )
	{
		itsStatusHolder = theStatusHolder;
		itsDefaultSpeed = Mathf.Clamp( itsStatusHolder.GetWalkSpeed(), 0, 8 );
		itsCurrentSpeed = itsDefaultSpeed;
		BillboardCharacterMotor.SetMoveSpeed( itsCurrentSpeed );
	}

}
