/*
 * Creates enemies and obstacles for an EnemyField through seed objects. SetEnemyField first hands
 * the serialized target, wreck and effect prefabs to static setups, then gives the field the two
 * deploy callbacks; StartEnemy then starts the field. Each deploy callback looks its id up in a
 * prefab table and instantiates the matching seed prefab at the given position under the enemy
 * hub. It passes the seed the real prefab and the wait time, leaving the actual spawn to the seed.
 */
using UnityEngine;

public class EnemyMother : MonoBehaviour {
	// type defines ------------------------------------------>

	public delegate void DeployEnemyDelegate (int theEnemyId, Vector2 thePosition, Vector3 theProwlArea, float theDirection = 0, float theWaitTime = 0);
	public delegate void DeployObstacleDelegate (int theObstacleId, Vector2 thePosition, float theWaitTime);

	// serialized ------------------------------------------>

	[SerializeField]
	private GameObject[] itsEnemies = new GameObject [100];

	[SerializeField]
	private GameObject[] itsObstacles = new GameObject [5];

	[SerializeField]
	private GameObject			itsEnemySeed;

	[SerializeField]
	private GameObject			itsObstacleSeed;

	[SerializeField]
	private GameObject			itsWreck;

	[SerializeField]
	private GameObject			itsPickupEffect;

	[SerializeField]
	private GameObject			itsRetrieveEffect;

	[SerializeField]
	private Transform			itsEnemyHub;

	[SerializeField]
	private GameObject			itsTarget;

	// private members ------------------------------------------>

	private EnemyField			itsEnemyField;

	// public interfaces ------------------------------------------>

	public void SetEnemyField (EnemyField theEnemyField)
	{
		EnemyController.SetupClass (itsTarget);
		WreckReleaser.SetWreckPrefab (itsWreck);
		EnemyWreckController.SetPickupEffect (itsPickupEffect, itsRetrieveEffect);

		itsEnemyField = theEnemyField;
		itsEnemyField.InitEnemies (DeployEnemy, DeployObstacle);
	}

	public void StartEnemy ()
	{
		itsEnemyField.StartEnemies ();
	}

	public void StopEnemy ()
	{
		LogHandler.DisplayLog ("StopEnemy");
	}

	// private functions -------------------------------------->

	private void DeployEnemy (int theEnemyId, Vector2 thePosition, Vector3 theProwlArea, float theDirection, float theWaitTime)
	{
		// The id indexes the table directly: an empty slot is logged and skipped, while an id
		// outside the array length throws IndexOutOfRangeException.
		GameObject lEnemy = itsEnemies [theEnemyId];
		if (lEnemy != null) {
			// The seed is turned about z by theDirection degrees and named with a two-digit id, so
			// id 7 gives EnemySeed_07.
			GameObject lObject = Instantiate (itsEnemySeed, thePosition, Quaternion.Euler (0f, 0f, theDirection));
			lObject.name = "EnemySeed_" + theEnemyId.ToString ("D2");
			lObject.transform.parent = itsEnemyHub;
			EnemySeedAction lEnemySeedAction = lObject.GetComponent <EnemySeedAction> ();
			lEnemySeedAction.Setup (lEnemy, theProwlArea, theWaitTime);
		}
		else LogHandler.DisplayLog ("Enemy #" + theEnemyId.ToString ("D2") + " is not exist.");
	}

	private void DeployObstacle (int theObstacleId, Vector2 thePosition, float theWaitTime)
	{
		GameObject lObstacle = itsObstacles [theObstacleId];
		if (lObstacle != null) {
			// Obstacle seeds are never rotated and receive no prowl area.
			GameObject lObject = Instantiate (itsObstacleSeed, thePosition, Quaternion.identity);
			lObject.name = "ObstacleSeed_" + theObstacleId.ToString ("D2");
			lObject.transform.parent = itsEnemyHub;
			ObstacleSeedAction lObstacleSeedAction = lObject.GetComponent <ObstacleSeedAction> ();
			lObstacleSeedAction.Setup (lObstacle, theWaitTime);
		}
		else LogHandler.DisplayLog ("Obstacle #" + theObstacleId.ToString ("D2") + " is not exist.");
	}
}
