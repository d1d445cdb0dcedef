/*
 * Lays out one enemy field on the EnemyField base around the center (1000, 1000). EnemyInitialize
 * places a single enemy. EnemySequence yields once, then deploys its groups, yielding after each
 * so every group arrives on a separate MoveNext step. GetFieldName supplies the label.
 */
using C = ConstantData;

public class EnemyField1 : EnemyField
{
	private readonly float itsCenterX = 1000;
	private readonly float itsCenterY = 1000;

	protected override void EnemyInitialize()
	{
		itsDeployEnemy(63, new UnityEngine.Vector2(200, 200), new UnityEngine.Vector3(200, 200, 0), 0.00f, 0.00f);
	}
	
	protected override System.Collections.IEnumerator EnemySequence()
	{
		int i, j;
		UnityEngine.Vector2 pos = UnityEngine.Vector2.zero;
		UnityEngine.Vector3 theArea = UnityEngine.Vector3.zero;

		yield return null;

		itsDeployEnemy(C.EneSoulflower,   new UnityEngine.Vector2(itsCenterX,itsCenterY), new UnityEngine.Vector3(itsCenterX,itsCenterY,0), 0.00f, 22);

		yield return null;

		// This is a 5 by 5 grid spaced 300 apart, running 400 to 1600 on each axis. The cell i =
		// 2, j = 2 falls on (1000, 1000), where the Soulflower already stands, so it is skipped
		// and 24 enemies are placed. theArea.z is still 0 here.
		for (j = 0;j < 5;j++)
		{
			pos.y = j * 300 + 400;
			theArea.y = pos.y;
			for (i = 0;i < 5;i++)
			{
				if (i != 2 || j != 2)
				{
					pos.x = i * 300 + 400;
					theArea.x = pos.x;
					itsDeployEnemy(60, pos, theArea, 0.00f, 5);
				}
			}
		}

		yield return null;

		// This is set once before the second grid and carried through every call in it.
		theArea.z = 100;

		// This is a 4 by 4 grid from 550 to 1450, offset by 150 so that each point sits between
		// four points of the first grid. (i + j) % 2 alternates 26 and 33 in a checkerboard: (0,0)
		// gets 26 and (1,0) gets 33.
		for (j = 0;j < 4;j++)
		{
			pos.y = j * 300 + 550;
			theArea.y = pos.y;
			for (i = 0;i < 4;i++)
			{
				pos.x = i * 300 + 550;
				theArea.x = pos.x;
				itsDeployEnemy(((i + j) % 2 == 0) ? 26 : 33, pos, theArea, 0.00f, 9);
			}

		}

		itsDeployEnemy(33,    new UnityEngine.Vector2(200,320), new UnityEngine.Vector3( 0,55,100), 0.00f, 0);
		itsDeployEnemy(33,    new UnityEngine.Vector2(480,300), new UnityEngine.Vector3(0,45,100), 0.00f, -0.5f);
		itsDeployEnemy(26,    new UnityEngine.Vector2(200,360), new UnityEngine.Vector3(100,250,100), 0.00f, 0);
		itsDeployEnemy(26,    new UnityEngine.Vector2(400,200), new UnityEngine.Vector3(300,100,100), 0.00f, 0);

		yield return null;

		// The NaijaExcel is always added. The Mimic needs RefLongLevel() above 10. The rest appear
		// only when their DateTimeUtil checks pass.
		itsDeployEnemy(C.EneNaijaExcel,	 RandomOnUnitCircle() * +10000,new UnityEngine.Vector3(0,0,10000), 0.00f, -10);

		yield return null;
		if (10 < SortieManager.RefLongLevel()) {
			itsDeployEnemy(C.EneMimic, RandomOnUnitCircle() * UnityEngine.Random.Range(3700f,4300f), new UnityEngine.Vector3(3700f,4300f,0), 0.00f, 0);
		}
		if (DateTimeUtil.CheckHalloween(false)) {
			itsDeployEnemy(C.EneRoundFairy, new UnityEngine.Vector2(0,350), new UnityEngine.Vector3(0,300,100), 225, 0);
		}
		if (DateTimeUtil.CheckAprilFool(true)) {
			itsDeployEnemy(C.EneShipSailing,    new UnityEngine.Vector2(0,-390),new UnityEngine.Vector3(0,0,250), 0.00f, 1);
		}
		if (DateTimeUtil.GetMinute(true) <= 30 && DateTimeUtil.GetHour(true) == 2 && UnityEngine.Random.value < 0.3f) {
			itsDeployEnemy(C.EnePigeon, new UnityEngine.Vector2(0,-360), new UnityEngine.Vector3(0,0,280), 0.00f, 1);
		}
	}

	public override string GetFieldName()
	{
		return "Boundary Area";
	}
}
