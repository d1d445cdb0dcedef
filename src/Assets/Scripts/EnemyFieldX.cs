/*
 * A minimal field: initialization places one obstacle and one enemy, and the sequence waits one
 * resume, logs "Test Field" and ends.
 */
using System.Collections;
using UnityEngine;
public class EnemyFieldX : EnemyField
{
	protected override void EnemyInitialize()
	{
		itsDeployObstacle(0, new Vector2(0, 500), 5);
		itsDeployEnemy(24, new Vector2(200, 200), new Vector3(200, 200));
	}

	protected override IEnumerator EnemySequence()
	{
		yield return null;
		print("Test Field");
	}

	public override string GetFieldName()
	{
		return "Test Field";
	}
}
