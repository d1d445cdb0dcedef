/*
 * Base class for a mini-game. OpenGame initializes the game on its first call and clears it on
 * later calls, then activates the object and returns the instructions. Subclasses override the
 * hooks and turn methods and report results through the shared static itsResultSignal set by
 * SetupClass.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniGameRule : MonoBehaviour
{
	protected static Sprite[]		itsSprites;
	protected static System.Action<int>	itsResultSignal;

	bool	itsInitFlag	= true;

	/// <summary>
	/// Must run before any turn, because subclasses call itsResultSignal directly.
	/// </summary>
	public static void SetupClass( Sprite[] theSprites, System.Action<int> theResultSignal )
	{
		itsSprites	= theSprites;
		itsResultSignal	= theResultSignal;
	}

	public string[] OpenGame()
	{
		if( itsInitFlag )
		{
			InitializeGame();
			itsInitFlag = false;
		}
		else
		{
			ClearGame();
		}
		gameObject.SetActive( true );
		return	GetInstruction();
	}

	protected virtual void InitializeGame() {}
	protected virtual void ClearGame() {}
	protected virtual string[] GetInstruction() { return	null; }


	public virtual void StartGame() {}

	public virtual void Turn1() {}

	public virtual void Turn2() {}

	public void CloseGame()
	{
		gameObject.SetActive( false );
	}
}
