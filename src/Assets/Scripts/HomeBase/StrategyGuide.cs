/*
 * Reads the strategy level when the game status opens. Below 7, it schedules one check 0.1 s later
 * that may raise the level by a single stage, using total sorties or SortieManager.RefLongLevel,
 * then stores the level and sends the matching mail 223 to 229. At 7 or above, and after the
 * check, the component destroys itself, so each load advances at most one stage.
 */
using UnityEngine;

public class StrategyGuide : MonoBehaviour
{
	[SerializeField] MailManager		itsMailManager;

	GameStatusStrategy	itsGameStatus;
	SortieManager		itsSortieManager;
	int			itsStrategyLevel;

	void Awake()
	{
		itsSortieManager = GetComponent<SortieManager>();
	}


	void GameStatusOpend( GameStatusHolder theStatusHolder )
	{
		itsGameStatus	= theStatusHolder.RefStrategyStatus();
		itsStrategyLevel	= itsGameStatus.GetStrategyLevel();
		if( itsStrategyLevel < 7 )
		{
			Invoke( "CheckStrategyLevel", 0.1f );
		}
		else
		{
			Destroy( this );
		}
	}

	void CheckStrategyLevel()
	{
		int	theLevel	= 0;

		// The thresholds are strict; for example, level 1 needs more than 4 total sorties and
		// level 3 needs a long level above 6. Level 5 always moves to 6. A theLevel of 0 means no
		// advance.
		switch( itsStrategyLevel )
		{
		case	0:
			if( 0 < itsSortieManager.RefTotalSortie() )
			{
				theLevel	= 1;
			}
			break;

		case	1:
			if( 4 < itsSortieManager.RefTotalSortie() )
			{
				theLevel	= 2;
			}
			break;

		case	2:
			if( 1 < SortieManager.RefLongLevel() )
			{
				theLevel	= 3;
			}
			break;

		case	3:
			if( 6 < SortieManager.RefLongLevel() )
			{
				theLevel	= 4;
			}
			break;

		case	4:
			if( 8 < SortieManager.RefLongLevel() )
			{
				theLevel	= 5;
			}
			break;

		case	5:
			theLevel	= 6;
			break;

		case	6:
			if( 10 < SortieManager.RefLongLevel() )
			{
				theLevel	= 7;
			}
			break;

		}
		if( 0 < theLevel )
		{
			itsGameStatus.SetStrategyLevel( theLevel );
			switch( theLevel )
			{
			case	1:	itsMailManager.SendMail( 223 ); break;
			case	2:	itsMailManager.SendMail( 224 ); break;
			case	3:	itsMailManager.SendMail( 225 ); break;
			case	4:	itsMailManager.SendMail( 226 ); break;
			case	5:	itsMailManager.SendMail( 227 ); break;
			case	6:	itsMailManager.SendMail( 228 ); break;
			case	7:	itsMailManager.SendMail( 229 ); break;
			}
		}
		Destroy( this );
	}

}
