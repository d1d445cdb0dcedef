/*
 * Hosts mini-games chosen by index into itsGameRule. OpenGame finds the panel images on its first
 * call and builds sprites from one texture. It then hands the game sprites and the TurnResult
 * callback to MiniGameRule's static setup, resets the faces and winner marks, and returns the
 * rule's instruction lines. StartGame runs an endless coroutine that alternates Turn2 and Turn1,
 * enlarges the active face and waits until the rule reports through TurnResult. A positive result
 * shows that winner for 3 s and then restarts the round. CloseGame stops the loop and hides the
 * rule and the camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MiniGameManager : MonoBehaviour
{
	[SerializeField] private MiniGameRule[]	itsGameRule = new MiniGameRule[3];
	[SerializeField] private Texture2D	itsSpriteTexture;
	[SerializeField] private GameObject	itsCameraObject;

	/// <summary>
	/// -1 while no game is open; CloseGame indexes itsGameRule with it, so it must follow an
	/// OpenGame.
	/// </summary>
	int itsActiveGame	= -1;

	bool	itsInitFlag	= true;
	GameObject	itsPlayerFace1;
	GameObject	itsPlayerFace2;
	GameObject	itsPlayerWin1;
	GameObject	itsPlayerWin2;
	int		itsStatus;
	int		itsTurnResult;

	public string[] OpenGame( int theGameIndex )
	{
		if( itsInitFlag )
		{
			Transform theFrame = transform.Find( "MiniGamePanel" );
			itsPlayerFace1 = theFrame.Find( "PlayerFace1" ).gameObject;
			itsPlayerFace2 = theFrame.Find( "PlayerFace2" ).gameObject;
			itsPlayerWin1 = theFrame.Find( "PlayerWin1" ).gameObject;
			itsPlayerWin2 = theFrame.Find( "PlayerWin2" ).gameObject;
			// SetupClass is static, so every rule shares these sprites and this result callback.
			MiniGameRule.SetupClass( MakeSprites( theFrame ), TurnResult );
			itsInitFlag = false;
		}
		itsActiveGame = theGameIndex;
		SetFaceSize( itsPlayerFace1.GetComponent<RectTransform>(), false );
		SetFaceSize( itsPlayerFace2.GetComponent<RectTransform>(), false );
		itsPlayerWin1.SetActive( false );
		itsPlayerWin2.SetActive( false );
		itsCameraObject.SetActive( true );
		return itsGameRule[itsActiveGame].OpenGame();
	}

	public void StartGame()
	{
		StartCoroutine( GameSequence() );
	}

	IEnumerator GameSequence()
	{
		RectTransform	thePlayerRect1	= itsPlayerFace1.GetComponent<RectTransform>();
		RectTransform	thePlayerRect2	= itsPlayerFace2.GetComponent<RectTransform>();

		yield return new WaitForSeconds( 0.1f );

		SetFaceSize( thePlayerRect1, false );
		SetFaceSize( thePlayerRect2, false );
		itsPlayerWin1.SetActive( false );
		itsPlayerWin2.SetActive( false );

		yield return new WaitForSeconds( 0.1f );

		do
		{
			itsStatus = 0;
			itsPlayerWin1.SetActive( false );
			itsPlayerWin2.SetActive( false );

			yield return new WaitForSeconds( 0.1f );

			itsGameRule[itsActiveGame].StartGame();
			do
			{
				SetFaceSize( thePlayerRect2, true );
				// -1 marks the wait; the rule must report 0 to continue, or a positive winner
				// number, for the wait to end.
				itsTurnResult = -1;
				itsGameRule[itsActiveGame].Turn2();
				yield return new WaitWhile(() => { return (itsTurnResult < 0); });
				SetFaceSize( thePlayerRect2, false );
				// Player 2 moves first, and a positive result after its move ends the round
				// without a Turn1.
				if( 0 < itsTurnResult )
				{
					break;
				}
				SetFaceSize( thePlayerRect1, true );
				itsTurnResult = -1;
				itsGameRule[itsActiveGame].Turn1();
				yield return new WaitWhile(() => { return (itsTurnResult < 0); });
				SetFaceSize( thePlayerRect1, false );
			}
			while( 0 >= itsTurnResult );
			// The inner loop leaves only on a positive result, so 0 keeps the turns alternating.
			itsStatus = itsTurnResult;
			// Any status other than 1 shows the second winner mark.
			if( itsStatus == 1 )
			{
				itsPlayerWin1.SetActive( true );
			}
			else
			{
				itsPlayerWin2.SetActive( true );
			}

			yield return new WaitForSeconds( 3.0f );
		}
		while( true );
	}

	/// <summary>
	/// The big face is exactly double the small one: 62 by 30 against 31 by 15.
	/// </summary>
	void SetFaceSize( RectTransform thePlayer, bool theBigFlag )
	{
		if( theBigFlag )
		{
			thePlayer.SetSizeWithCurrentAnchors( RectTransform.Axis.Horizontal, 62.0f );
			thePlayer.SetSizeWithCurrentAnchors( RectTransform.Axis.Vertical, 30.0f );
		}
		else
		{
			thePlayer.SetSizeWithCurrentAnchors( RectTransform.Axis.Horizontal, 31.0f );
			thePlayer.SetSizeWithCurrentAnchors( RectTransform.Axis.Vertical, 15.0f );
		}
	}

	void TurnResult( int theResult )
	{
		itsTurnResult = theResult;
	}

	public void CloseGame()
	{
		StopAllCoroutines();
		itsGameRule[itsActiveGame].CloseGame();
		itsCameraObject.SetActive( false );
		itsActiveGame = -1;
	}

	/// <summary>
	/// Cuts sprites from pixel rectangles of itsSpriteTexture at 200 pixels per unit. The frame
	/// gets a 12-pixel border on each side for nine-slice scaling, and both winner images share one
	/// sprite. The returned array holds the board at index 0 and the two piece sprites at 1 and 2.
	/// </summary>
	Sprite[] MakeSprites( Transform thePanel )
	{
		Sprite[]	theGameSprites	= new Sprite[3];
		Vector2	thePivot	= new Vector2( 0.5f, 0.5f );
		Vector4	theBorder	= new Vector4( 12.0f, 12.0f, 12.0f, 12.0f);
		float		thePixels	= 200.0f;
		uint		theExtrude	= 0;
		SpriteMeshType theType	= SpriteMeshType.FullRect;

		Image	theFlameImage	= thePanel.GetComponent<Image>();
		Image	thePlayerImage1	= itsPlayerFace1.GetComponent<Image>();
		Image	thePlayerImage2	= itsPlayerFace2.GetComponent<Image>();
		Image	theWinnerImage1	= itsPlayerWin1.GetComponent<Image>();
		Image	theWinnerImage2	= itsPlayerWin2.GetComponent<Image>();

		theFlameImage.sprite	= Sprite.Create( itsSpriteTexture, new Rect(994,2,28,28), thePivot, thePixels, theExtrude, theType, theBorder );
		thePlayerImage1.sprite	= Sprite.Create( itsSpriteTexture, new Rect(962,34,60,28), thePivot, thePixels, theExtrude, theType );
		thePlayerImage2.sprite	= Sprite.Create( itsSpriteTexture, new Rect(962,66,60,28), thePivot, thePixels, theExtrude, theType );
		theWinnerImage1.sprite	= Sprite.Create( itsSpriteTexture, new Rect(834,34,124,60), thePivot, thePixels, theExtrude, theType );
		theWinnerImage2.sprite	= theWinnerImage1.sprite;
		theGameSprites[0]		= Sprite.Create( itsSpriteTexture, new Rect(2,2,508,508), thePivot, thePixels, theExtrude, theType );
		theGameSprites[1]		= Sprite.Create( itsSpriteTexture, new Rect(514,2,124,124), thePivot, thePixels, theExtrude, theType );
		theGameSprites[2]		= Sprite.Create( itsSpriteTexture, new Rect(514,130,124,124), thePivot, thePixels, theExtrude, theType );

		return	theGameSprites;
	}
}
