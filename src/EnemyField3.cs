/*
 * Builds an enemy field around (900, 900). EnemyInitialize deploys one enemy at (200, 200).
 * EnemySequence yields, deploys the Soulflower at the center, then rings at growing radii, a few
 * hand-placed enemies and conditional extras, yielding after each group. GetFieldName returns the
 * label.
 */
using C = ConstantData;

public class EnemyField3 : EnemyField
{
	private readonly float itsCenterX = 900;
	private readonly float itsCenterY = 900;

	readonly float itsPi08 = UnityEngine.Mathf.PI / 8;
	readonly float itsPi04 = UnityEngine.Mathf.PI / 4;

	protected override void EnemyInitialize()
	{
		itsDeployEnemy(63, new UnityEngine.Vector2(200, 200), new UnityEngine.Vector3(200, 200, 0), 0.00f, 0.00f);
	}

	protected override System.Collections.IEnumerator EnemySequence()
	{
		float theX, theY;

		yield return null;

		itsDeployEnemy(C.EneSoulflower, new UnityEngine.Vector2(itsCenterX, itsCenterY), new UnityEngine.Vector3(itsCenterX, itsCenterY, 0), 0.00f, 19);

		yield return null;

		// Each of the 16 angles puts two Anemones on one spoke, at radius 150 and 210, for 32 in
		// all. The outer one passes 15 as its last argument instead of 16.
		for (int i = 0; i < 16; i++)
		{
			float theta = i * itsPi08;

			theX = UnityEngine.Mathf.Sin(theta) * 150 + itsCenterX;
			theY = UnityEngine.Mathf.Cos(theta) * 150 + itsCenterY;
			itsDeployEnemy(C.EneAnemone, new UnityEngine.Vector2(theX,theY), new UnityEngine.Vector3(theX,theY,0), 0.00f, 16);

			theX = UnityEngine.Mathf.Sin(theta) * 210 + itsCenterX;
			theY = UnityEngine.Mathf.Cos(theta) * 210 + itsCenterY;
			itsDeployEnemy(C.EneAnemone, new UnityEngine.Vector2(theX,theY), new UnityEngine.Vector3(theX,theY,0), 0.00f, 15);
		}

		yield return null;

		// Eight WireWorms are placed 45 degrees apart at radius 400. Theta 0 lands at (900, 1300),
		// because Sin feeds x and Cos feeds y.
		for (int i = 0; i < 8; i++)
		{
			float theta = i * itsPi04;

			theX = UnityEngine.Mathf.Sin(theta) * 400 + itsCenterX;
			theY = UnityEngine.Mathf.Cos(theta) * 400 + itsCenterY;
			itsDeployEnemy(C.EneWireWorm, new UnityEngine.Vector2(theX,theY), new UnityEngine.Vector3(theX,theY,50), 0.00f, 11);
		}
		yield return null;

		// i runs over the even values 0 to 14, giving eight passes. 53 goes on the odd multiples
		// of PI/8 at radius 650, while 60 and 46 share the next even multiple at radii 700 and
		// 770, so each 53 sits halfway between two of their spokes.
		for (int i = 0; i < 16; i += 2)
		{
			float theta = (i + 1) * itsPi08;

			theX = UnityEngine.Mathf.Sin(theta) * 650 + itsCenterX;
			theY = UnityEngine.Mathf.Cos(theta) * 650 + itsCenterY;
			itsDeployEnemy(53,   new UnityEngine.Vector2(theX,theY), new UnityEngine.Vector3(theX,theY,50), 0.00f, 6);

			// theta is reassigned here, so the two calls below use the even angle, not the odd one
			// used above.
			theta = i * itsPi08;

			theX = UnityEngine.Mathf.Sin(theta) * 700 + itsCenterX;
			theY = UnityEngine.Mathf.Cos(theta) * 700 + itsCenterY;
			itsDeployEnemy(60,   new UnityEngine.Vector2(theX,theY), new UnityEngine.Vector3(theX,theY,0), 0.00f, 5);

			theX = UnityEngine.Mathf.Sin(theta) * 770 + itsCenterX;
			theY = UnityEngine.Mathf.Cos(theta) * 770 + itsCenterY;
			itsDeployEnemy(46,   new UnityEngine.Vector2(theX,theY), new UnityEngine.Vector3(theX,theY,50), 0.00f, 4);
		}

		yield return null;

		itsDeployEnemy(53,   new UnityEngine.Vector2(200,360), new UnityEngine.Vector3(50,220,100), 0.00f, 0);
		itsDeployEnemy(53,   new UnityEngine.Vector2(360,200), new UnityEngine.Vector3(280,50,100), 0.00f, 0);

		yield return null;

		itsDeployEnemy(46,   new UnityEngine.Vector2(400,370), new UnityEngine.Vector3(200,10,100), 0.00f, -0.1f);
		itsDeployEnemy(46,   new UnityEngine.Vector2(370,400), new UnityEngine.Vector3(10,200,100), 0.00f, -0.1f);
		itsDeployEnemy(33,   new UnityEngine.Vector2(300,210), new UnityEngine.Vector3(250,0,100), 0.00f, 0);

		yield return null;

		itsDeployEnemy(C.EneNaijaExcel,	 RandomOnUnitCircle() * +10000,new UnityEngine.Vector3(0,0,10000), 0.00f, -10);
		if (10 < SortieManager.RefLongLevel()) {
			itsDeployEnemy(C.EneMimic, RandomOnUnitCircle() * UnityEngine.Random.Range(3700f,4300f), new UnityEngine.Vector3(3700f,4300f,0), 0.00f, 0);
		}
		// Only this DateTimeUtil check differs from the endings of the other fields. The
		// NaijaExcel, Mimic, April check and Pigeon rules are the same as theirs.
		if (DateTimeUtil.CheckSevenstars(false)) {
			itsDeployEnemy(C.EneMarder, new UnityEngine.Vector2(-350,150), new UnityEngine.Vector3(-200,200,50), 0.00f, 0);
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
		return "Frenzy Swarm";
	}
}
