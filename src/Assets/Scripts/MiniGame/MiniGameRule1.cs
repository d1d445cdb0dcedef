/*
 * Plays a 4-by-4 arrow game on cells indexed x + 4y, each holding 0 for removed, 1 or 2. Turn1
 * makes the human pick a cell whose value is not 1. Turn2 lets the computer pick a 1 cell after a
 * delay. FlipStone swaps 1 and 2 across the picked cell's row and column, removes the picked cell
 * and reports the result. Player 1 wins when only 1s remain and player 2 when only 2s remain; any
 * other state reports 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MiniGameRule1 : MiniGameRule
{
	int[]		itsStoneStatus	= new int[16];
	Image[]		itsStoneImage	= new Image[16];
	int		itsActivePlayer;

	readonly string[]	itsInstruction = new string[]
	{
		"ゲーム（寝返りmini）を開始します。",
		"自分側に向いている矢印のひとつをクリックしてください。",
		"クリックした矢印は消えて、同じ行･列の矢印が反転します。",
		"交互に操作して、残っている矢印が全て相手側を向けば勝ちです。",
	};

	protected override string[] GetInstruction() { return	itsInstruction; }

	protected override void InitializeGame()
	{
		Transform theBack	= transform.Find( "GameBack" );

		GameObject	theStone	= theBack.Find( "GameStone00" ).gameObject;
		GameObject	theStoneClone;

		theBack.GetComponent<Image>().sprite = itsSprites[0];

		itsStoneImage[0] = theStone.GetComponent<Image>();
		itsStoneStatus[0] = 0;
		theStone.GetComponent<MiniGame1Stone>().Setup( 0, StoneClicked );

		for( int i=1; i<16; i++ )
		{
			int	x = i % 4;
			int	y = i / 4;
			theStoneClone = Instantiate( theStone, theBack );
			theStoneClone.name = "GameStone" + i.ToString("D2");
			// Clones sit 64 units apart from -96, so x = 0 to 3 lands at -96, -32, 32 and 96.
			theStoneClone.transform.localPosition = new Vector3( x * 64 - 096.0f, y * 64 - 096.0f, -0.01f );

			itsStoneImage[i] = theStoneClone.GetComponent<Image>();
			itsStoneStatus[i] = 0;
			theStoneClone.GetComponent<MiniGame1Stone>().Setup( i, StoneClicked );
		}
	}

	void StoneClicked( int theStoneId )
	{
		// itsActivePlayer is 0 between turns, so clicks are ignored until Turn1 sets it again.
		if( 0 < itsActivePlayer )
		{
			if( itsStoneStatus[theStoneId] != itsActivePlayer )
			{
				for( int i=0; i<16; i++ )
				{
					// Disables every target before flipping, so a second click cannot land during
					// the same turn.
					itsStoneImage[i].GetComponent<MouseClickReceiver>().SetTargetType( 0 );
				}
				FlipStone( theStoneId );
			}
		}
	}

	protected override void ClearGame()
	{
		for( int i=0; i<16; i++ )
		{
			itsStoneStatus[i] = 0;
			itsStoneImage[i].gameObject.SetActive( false );
			itsStoneImage[i].GetComponent<MouseClickReceiver>().SetTargetType( 0 );
		}
	}

	public override void StartGame()
	{
		for( int i=0; i<16; i++ )
		{
			// Builds a checkerboard; for example, cell 5 (x 1, y 1) has an even sum and gets 1.
			if( ((i/4+i%4)%2) == 0 )
			{
				itsStoneStatus[i] = 1;
				itsStoneImage[i].sprite = itsSprites[1];
			}
			else
			{
				itsStoneStatus[i] = 2;
				itsStoneImage[i].sprite = itsSprites[2];
			}
			itsStoneImage[i].gameObject.SetActive( true );
		}
	}

	public override void Turn1()
	{
		itsActivePlayer = 1;
		for( int i=0; i<16; i++ )
		{
			if( itsStoneStatus[i] != itsActivePlayer )
			{
				itsStoneImage[i].GetComponent<MouseClickReceiver>().SetTargetType( 1 );
			}
		}
	}

	public override void Turn2()
	{
		itsActivePlayer = 2;
		StartCoroutine( Turn2Delay() );
	}

	IEnumerator		Turn2Delay()
	{
		int	theBestStone	= -1;
		int	theBestPoint	= -999;
		// The scan starts at a random cell, so ties go to whichever tied cell comes first from
		// that offset.
		int	theOffset	= Random.Range( 0, 16 );

		yield return new WaitForSeconds( Random.Range( 1.0f, 1.5f ) );

		for( int i=0; i<16; i++ )
		{
			int	j = ( i + theOffset ) % 16;
			if( itsStoneStatus[j] == 1 )
			{
				int	x = j % 4;
				int	y = j / 4;
				int	theTempPoint = 0;
				// Scores a 1 cell by the other cells in its row and column, +1 for each 1 and -1
				// for each 2. This is the net number of 1s that the flip turns into 2s.
				for( int v=0; v<4; v++ )
				{
					if( v != x )
					{
						switch( itsStoneStatus[y*4+v] )
						{
						case	1:
							theTempPoint++;
							break;

						case	2:
							theTempPoint--;
							break;
						}
					}
					if( v != y )
					{
						switch( itsStoneStatus[v*4+x] )
						{
						case	1:
							theTempPoint++;
							break;

						case	2:
							theTempPoint--;
							break;
						}
					}
				}
				if( theBestPoint < theTempPoint )
				{
					theBestPoint = theTempPoint;
					theBestStone = j;
				}
			}
		}
		FlipStone( theBestStone );
	}

	void FlipStone( int theStone )
	{
		int	theGameResult	= 0;
		int	w;
		int	x;
		int	y		= theStone / 4;
		int	z		= theStone % 4;

		itsActivePlayer = 0;

		// The picked cell lies in both its row and its column, so it flips twice before being
		// cleared.
		for( int i=0; i<4; i++ )
		{
			x = y * 4 + i;
			w = itsStoneStatus[x];
			if( 0 < w )
			{
				w = ( w == 1 )? 2 : 1;
				itsStoneStatus[x] = w;
				itsStoneImage[x].sprite = itsSprites[w];
			}
			x = i * 4 + z;
			w = itsStoneStatus[x];
			if( 0 < w )
			{
				w = ( w == 1 )? 2 : 1;
				itsStoneStatus[x] = w;
				itsStoneImage[x].sprite = itsSprites[w];
			}
		}
		itsStoneStatus[theStone] = 0;
		itsStoneImage[theStone].gameObject.SetActive( false );
		itsStoneImage[theStone].GetComponent<MouseClickReceiver>().SetTargetType( 0 );

		int	a	= 0;
		int	b	= 0;
		for( int i=0; i<16; i++ )
		{
			w = itsStoneStatus[i];
			if( w == 1 )
			{
				a++;
			}
			else if( w == 2 )
			{
				b++;
			}
		}
		// With a = 3 and b = 0 the result is 1, with a = 0 and b = 2 it is 2, and mixed counts
		// give 0.
		if( 0 < a )
		{
			if( b == 0 )
			{
				theGameResult = 1;
			}
		}
		else if( 0 < b )
		{
			theGameResult = 2;
		}
		itsResultSignal( theGameResult );
	}
}
