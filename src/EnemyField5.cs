/*
 * Builds an enemy field around (800, 800) with scattered obstacles. EnemyInitialize deploys one
 * enemy at (200, 200). EnemySequence yields, then deploys in turn the Soulflower, four rings of
 * CypherRays and Anemones, a jittered obstacle field, a sparse obstacle ring, eight hand-placed
 * enemies, ten BlastWires and the conditional extras, yielding after each group. Calls to
 * UnityEngine.Random make the obstacle layout differ from run to run. GetFieldName returns the
 * label.
 */
using C = ConstantData;

public class EnemyField5 : EnemyField
{
	private readonly float itsCenterX = 800;
	private readonly float itsCenterY = 800;

	readonly float itsPi04 = UnityEngine.Mathf.PI / 4;
	readonly float itsPi05 = UnityEngine.Mathf.PI / 5;
	readonly float itsPi08 = UnityEngine.Mathf.PI / 8;
	readonly float itsPi12 = UnityEngine.Mathf.PI / 12;
	readonly float itsPi16 = UnityEngine.Mathf.PI / 16;
	readonly float itsPi20 = UnityEngine.Mathf.PI / 20;

	protected override void EnemyInitialize()
	{
		itsDeployEnemy(63,   new UnityEngine.Vector2(200, 200), new UnityEngine.Vector3(200, 200, 0), 0.00f, 0.00f);
	}

	protected override System.Collections.IEnumerator EnemySequence()
	{
		float theX, theY;

		yield return null;

		itsDeployEnemy(C.EneSoulflower, new UnityEngine.Vector2(itsCenterX, itsCenterY), new UnityEngine.Vector3(itsCenterX, itsCenterY, 0), 0.00f, 16);

		yield return null;

		// The rings hold 8, 16, 24 and 32 points at radii 40, 80, 120 and 160. Because the count
		// grows with the radius, neighbors stay about 31.4 units apart on every ring (2·PI·40/8).
		for (int i = 0; i < 8; i++)
		{
			float theta = i * itsPi04;

			theX = UnityEngine.Mathf.Sin(theta) * 40 + itsCenterX;
			theY = UnityEngine.Mathf.Cos(theta) * 40 + itsCenterY;
			itsDeployEnemy(C.EneCypherRay, new UnityEngine.Vector2(theX,theY), new UnityEngine.Vector3(theX,theY,0), 0.00f, 15);
		}

		yield return null;

		for (int i = 0; i < 16; i++)
		{
			float theta = i * itsPi08;

			theX = UnityEngine.Mathf.Sin(theta) * 80 + itsCenterX;
			theY = UnityEngine.Mathf.Cos(theta) * 80 + itsCenterY;
			itsDeployEnemy(C.EneCypherRay, new UnityEngine.Vector2(theX,theY), new UnityEngine.Vector3(theX,theY,0), 0.00f, 15);
		}

		yield return null;

		for (int i = 0; i < 24; i++)
		{
			float theta = i * itsPi12;

			theX = UnityEngine.Mathf.Sin(theta) * 120 + itsCenterX;
			theY = UnityEngine.Mathf.Cos(theta) * 120 + itsCenterY;
			itsDeployEnemy(C.EneCypherRay, new UnityEngine.Vector2(theX,theY), new UnityEngine.Vector3(theX,theY,0), 0.00f, 14);
		}

		yield return null;

		for (int i = 0; i < 32; i++)
		{
			float theta = i * itsPi16;

			theX = UnityEngine.Mathf.Sin(theta) * 160 + itsCenterX;
			theY = UnityEngine.Mathf.Cos(theta) * 160 + itsCenterY;
			itsDeployEnemy(C.EneAnemone, new UnityEngine.Vector2(theX,theY), new UnityEngine.Vector3(theX,theY,0), 0.00f, 13);
		}

		yield return null;

		int j;
		// This is a 40 by 40 grid, spaced 25 apart from 212.5 to 1187.5, with each point jittered
		// by up to 10 per axis. Points within 200 of the center are skipped. Any other point gets
		// an obstacle when its distance d from (700, 700) divided by 450 is below Random.value,
		// which gives a chance of 1 - d/450: 50% at d = 225 and none at 450 or beyond.
		for (j = 0; j < 40; j++)
		{
			for (int i = 0; i < 40; i++)
			{
				theX = i * 25 + 212.5f + UnityEngine.Random.Range(-10f, 10f);
				theY = j * 25 + 212.5f + UnityEngine.Random.Range(-10f, 10f);

				float minDist = 200;
				UnityEngine.Vector2 tempVec = new UnityEngine.Vector2(theX - itsCenterX, theY - itsCenterY);
				if (minDist < tempVec.magnitude) {
					tempVec = new UnityEngine.Vector2(theX - 700, theY - 700);
					if (tempVec.magnitude / 450 < UnityEngine.Random.value)
						itsDeployObstacle(1, new UnityEngine.Vector2(theX,theY), 0);
				}
			}
		}

		yield return null;

		// There are 40 slots, 9 degrees apart on a circle of radius 550 around (700, 700). Each
		// gets an obstacle with a 20% chance and up to 40 of jitter per axis, about 8 obstacles on
		// average.
		for (int i = 0; i < 40; i++)
		{
			if (UnityEngine.Random.value < 0.2f) {
				float theta = i * itsPi20;

				theX = UnityEngine.Mathf.Sin(theta) * 550 + itsCenterX - 100 + UnityEngine.Random.Range(-40f, 40f);
				theY = UnityEngine.Mathf.Cos(theta) * 550 + itsCenterY - 100 + UnityEngine.Random.Range(-40f, 40f);
				itsDeployObstacle(1, new UnityEngine.Vector2(theX,theY), 0);
			}
		}

		yield return null;

		// The axis-aligned ones are 325 from the center. The diagonal ones are 225 off on each
		// axis, which puts them about 318 away.
		itsDeployEnemy(60,   new UnityEngine.Vector2(475,800), new UnityEngine.Vector3(475,800,0), 0.00f, 0);
		itsDeployEnemy(60,   new UnityEngine.Vector2(575,575), new UnityEngine.Vector3(575,575,0), 0.00f, 0);
		itsDeployEnemy(60,   new UnityEngine.Vector2(575,1025), new UnityEngine.Vector3(575,1025,0), 0.00f, 0);
		itsDeployEnemy(60,   new UnityEngine.Vector2(800,475), new UnityEngine.Vector3(800,475,0), 0.00f, 0);
		itsDeployEnemy(60,   new UnityEngine.Vector2(800,1125), new UnityEngine.Vector3(800,1125,0), 0.00f, 0);
		itsDeployEnemy(60,   new UnityEngine.Vector2(1025,575), new UnityEngine.Vector3(1025,575,0), 0.00f, 0);
		itsDeployEnemy(60,   new UnityEngine.Vector2(1025,1025), new UnityEngine.Vector3(1025,1025,0), 0.00f, 0);
		itsDeployEnemy(60,   new UnityEngine.Vector2(1125,800), new UnityEngine.Vector3(1125,800,0), 0.00f, 0);

		yield return null;

		// Ten BlastWires are placed 36 degrees apart at radius 1000, starting 0.8 of a step round.
		// 450 minus theta in degrees equals, plus 360, the counterclockwise-from-+x angle of the
		// line from the center to the spawn point. For i = 0, theta is 28.8 degrees, the point is
		// about (1282, 1676) and the direction is 421.2, which is 61.2 degrees.
		for (int i = 0; i < 10; i++)
		{
			float theta =  (i + 0.8f) * itsPi05;
			float theDirection;

			theX = UnityEngine.Mathf.Sin(theta) * 1000 + itsCenterX;
			theY = UnityEngine.Mathf.Cos(theta) * 1000 + itsCenterY;
			theDirection = 450 - theta * 57.29578f;
			itsDeployEnemy(C.EneBlastWire, new UnityEngine.Vector2(theX,theY), new UnityEngine.Vector3(itsCenterX,itsCenterY,1000), theDirection, -0.5f);
		}

		yield return null;

		itsDeployEnemy(C.EneNaijaExcel,	 RandomOnUnitCircle() * +10000,new UnityEngine.Vector3(0,0,10000), 0.00f, -10);

		if (10 < SortieManager.RefLongLevel()) {
			itsDeployEnemy(C.EneMimic, RandomOnUnitCircle() * UnityEngine.Random.Range(3700f,4300f), new UnityEngine.Vector3(3700f,4300f,0), 0.00f, 0);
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
		return "Asterold Belt";
	}
}
