/*
 * Runs the home-base scene. It opens forward or backward through the console and a fade-in, then
 * watches input in the MAIN phase: Select launches a sortie and Escape leaves to the entrance.
 * Both exits stop world actions, block the console menu and mouse dispatcher, fade out, close the
 * console, wait 0.1 s and call the base scene close. Scene-wide messages reach every object under
 * itsGameWorld by BroadcastMessage. A static instance and a static operation flag let other
 * scripts query or block input, and ResetRequest queues a game-clear exit that Update runs while
 * operation is off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeBaseController : SceneController
{
	[SerializeField] private ConsoleManager1	itsConsole;
	[SerializeField] private GamePlayerMotor1	itsPlayer;
	[SerializeField] private ChamberController	itsChamber;
	[SerializeField] private MailManager		itsMail;

	[SerializeField] private GameObject[]		itsGameWorld;

	/// <summary>
	/// Tracks where the scene is in its open, play and close cycle; SetBlock only changes the
	/// operation flag while the phase is MAIN.
	/// </summary>
	enum enumScenePhase1
	{
		INIT = 0,
		MAIN,
		ENTER,
		EXIT,
	}

	enumScenePhase1	itsPhase;
	bool		itsResetFlag;

	void Awake()
	{
		// SetBlock reads this static instance, so Awake must have run before any other script
		// calls SetBlock.
		itsInstance = this;
	}

	public override void OpenSceneForward()
	{
		itsConsole.OpenConsole( OpenSceneF );
	}

	void OpenSceneF()
	{
		GetComponent<PlayerEntryManagerS>().OpenGame();
		WorldMessage( "EnterGamePlayer" );
		GlobalFader.FadeIn( 0.5f, OpenScene );
	}

	public override void OpenSceneBackward()
	{
		itsConsole.OpenConsole( OpenSceneB );
	}

	void OpenSceneB()
	{
		GetComponent<PlayerEntryManagerS>().OpenGame();
		WorldMessage( "ReturnFromBattle" );
		GlobalFader.FadeIn( 0.5f, OpenScene );
	}

	void OpenScene()
	{
		System.GC.Collect();
		GetComponent<MouseClickDispatcher>().SetActive( true );
		// OpenScene does not set itsOperationFlag, so input stays off until some caller uses
		// SetBlock(false) while the phase is MAIN.
		itsPhase = enumScenePhase1.MAIN;
		WorldMessage( "ActionStart" );
		AudioClipPlayer1.PlayReady();
	}

	void Update()
	{
		if( itsOperationFlag )
		{
			// Holding the "void" button suppresses both Select and Escape.
			if( !Input.GetButton( "void" ) )
			{
				if( Input.GetButtonDown( "Select" ) )
				{
					itsPlayer.Sortie();
					WorldMessage( "ActionStop" );
					itsOperationFlag = false;
					itsPhase = enumScenePhase1.ENTER;
					ConsoleMenu.SetBlock( true );
					GetComponent<MouseClickDispatcher>().SetActive( false );
					// The fade-out and the battle transition start only after the chamber's sortie
					// callback fires.
					itsChamber.Sortie(() => { GlobalFader.FadeOut( 0.5f, EnterToBattle ); });
				}
				else if( Input.GetButtonDown( "Escape" ) )
				{
					WorldMessage( "ActionStop" );
					itsOperationFlag = false;
					itsPhase = enumScenePhase1.EXIT;
					ConsoleMenu.SetBlock( true );
					GetComponent<MouseClickDispatcher>().SetActive( false );
					itsChamber.ExitField();
					GlobalFader.FadeOut( 0.5f, ExitToEntrance );
				}
			}
		}
		else if( itsResetFlag )
		{
			itsResetFlag = false;
			GetComponent<MouseClickDispatcher>().SetActive( false );
			WorldMessage( "ActionStop" );
			GetComponent<SortieManagerM>().GameClear();
			itsMail.ResetMail();
			itsMail.SendMail( 201 );
			itsPhase = enumScenePhase1.EXIT;
			GlobalFader.FadeOut( 0.5f, ExitToEntrance );
		}
	}

	public void ResetRequest()
	{
		itsResetFlag = true;
	}

	void EnterToBattle()
	{
		WorldMessage( "GoToBattle" );
		GetComponent<PlayerEntryManagerS>().CloseGame();
		itsConsole.CloseConsole(() => { StartCoroutine( EnterSequence() ); });
	}

	IEnumerator EnterSequence()
	{
		yield return new WaitForSeconds(0.1f);

		SceneCloseForward();
	}

	void ExitToEntrance()
	{
		WorldMessage( "ExitGamePlayer" );
		GetComponent<PlayerEntryManagerS>().CloseGame();
		itsConsole.CloseConsole(() => { StartCoroutine( ExitSequence() ); });
	}

	IEnumerator ExitSequence()
	{
		yield return new WaitForSeconds(0.1f);

		SceneCloseBackward();
	}

	void WorldMessage( string theMessage )
	{
		if( itsGameWorld != null )
		{
			foreach( GameObject g in itsGameWorld )
			{
				g.BroadcastMessage( theMessage, SendMessageOptions.DontRequireReceiver );
			}
		}
	}

	/// <summary>
	/// Static so that other components can reach the operation state without a reference to this
	/// scene.
	/// </summary>
	static HomeBaseController	itsInstance;
	static bool				itsOperationFlag;

	public static bool RefOperationAvail() { return itsOperationFlag; }

	/// <summary>
	/// SetBlock(true) turns operation off and SetBlock(false) turns it on, but only in MAIN, so a
	/// block release cannot re-enable input during ENTER or EXIT.
	/// </summary>
	public static void SetBlock( bool theValue )
	{
		if( itsInstance.itsPhase == enumScenePhase1.MAIN )
		{
			itsOperationFlag = !theValue;
		}
	}

}
