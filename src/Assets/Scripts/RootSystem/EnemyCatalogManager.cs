/*
 * Adds each reported enemy wreck as an occurrence in the catalog status taken when the game status
 * opens.
 */
using UnityEngine;

public class EnemyCatalogManager : MonoBehaviour
{
	GameStatusCatalog itsGameStatus;

	void GameStatusOpend(GameStatusHolder theStatusHolder)
	{
		itsGameStatus = theStatusHolder.RefCatalogStatus();
	}

	public void WreckInfo(int theEnemyId)
	{
		itsGameStatus.AddOccurrence(theEnemyId);
	}
}
