/*
 * Builds a ringed enemy field around (-700, 700). EnemyInitialize deploys one enemy on the same
 * negative-x side as the center. EnemySequence yields, places the Soulflower at the center and
 * surrounds it with four concentric Falcon rings, then adds hand-placed groups and conditional
 * extras, yielding after each group. GetFieldName returns the field's label.
 */
using C = ConstantData;

public class EnemyField2 : EnemyField
{
	private readonly float itsCenterX = -700;
	private readonly float itsCenterY = 700;

	readonly float itsPi08 = UnityEngine.Mathf.PI / 8;
	readonly float itsPi16 = UnityEngine.Mathf.PI / 16;

	protected override void EnemyInitialize()
	{
		itsDeployEnemy(63,   new UnityEngine.Vector2(-200, 200), new UnityEngine.Vector3(-200, 200, 0), 0.00f, 0.00f);
	}

	protected override System.Collections.IEnumerator EnemySequence()
	{
		float theX, theY;

		yield return null;

		itsDeployEnemy(C.EneSoulflower,   new UnityEngine.Vector2(itsCenterX, itsCenterY), new UnityEngine.Vector3(itsCenterX, itsCenterY, 0), 0.00f, 13);

		yield return null;

		// Sin drives x and Cos drives y, so theta 0 points straight up from the center and angles
		// turn toward +x. For example, i = 4 gives PI/2 and the point (-600, 700). The last
		// argument steps down 11, 10, 9, 8 from the inner ring to the outer.
		for (int i = 0; i < 16; i++)
		{
			float theta = i * itsPi08;

			theX = UnityEngine.Mathf.Sin(theta) * 100 + itsCenterX;
			theY = UnityEngine.Mathf.Cos(theta) * 100 + itsCenterY;
			itsDeployEnemy(C.EneFalcon,   new UnityEngine.Vector2(theX,theY), new UnityEngine.Vector3(theX,theY,0), 0.00f, 11);
		}

		yield return null;

		for (int i = 0; i < 16; i++)
		{
			// The angle is shifted back half a step (i = 0 gives -PI/16), so this ring's Falcons
			// sit between the spokes of the 100 and 200 rings.
			float theta = (i - 0.5f) * itsPi08;

			theX = UnityEngine.Mathf.Sin(theta) * 150 + itsCenterX;
			theY = UnityEngine.Mathf.Cos(theta) * 150 + itsCenterY;
			itsDeployEnemy(C.EneFalcon,   new UnityEngine.Vector2(theX,theY), new UnityEngine.Vector3(theX,theY,0), 0.00f, 10);
		}
		yield return null;

		for (int i = 0; i < 16; i++)
		{
			float theta = i * itsPi08;

			theX = UnityEngine.Mathf.Sin(theta) * 200 + itsCenterX;
			theY = UnityEngine.Mathf.Cos(theta) * 200 + itsCenterY;
			itsDeployEnemy(C.EneFalcon,   new UnityEngine.Vector2(theX,theY), new UnityEngine.Vector3(theX,theY,0), 0.00f, 9);
		}

		yield return null;

		// Using 32 points keeps the gap along the 280 ring near 55 units, within the 39 to 78
		// range of the inner rings.
		for (int i = 0; i < 32; i++)
		{
			float theta = i * itsPi16;

			theX = UnityEngine.Mathf.Sin(theta) * 280 + itsCenterX;
			theY = UnityEngine.Mathf.Cos(theta) * 280 + itsCenterY;
			itsDeployEnemy(C.EneFalcon,   new UnityEngine.Vector2(theX,theY), new UnityEngine.Vector3(theX,theY,0), 0.00f, 8);
		}

		yield return null;

		// The Zircons at (-450, 450) and (-430, 430) lie on the diagonal x = -y, which passes
		// through the center.
		itsDeployEnemy(C.EneZircon,   new UnityEngine.Vector2(-450,450), new UnityEngine.Vector3(-400,445,10), 0.00f, 0);
		itsDeployEnemy(C.EneZircon,   new UnityEngine.Vector2(-430,430), new UnityEngine.Vector3(-435,400,10), 0.00f, 0);
		itsDeployEnemy(31,   new UnityEngine.Vector2(-300,700), new UnityEngine.Vector3(-300,550,100), 0.00f, 0);
		itsDeployEnemy(31,   new UnityEngine.Vector2(-700,300), new UnityEngine.Vector3(-450,300,100), 0.00f, 0);
		itsDeployEnemy(C.EneZircon,   new UnityEngine.Vector2(-700,1400), new UnityEngine.Vector3(-700,1250,100), 0.00f, 0);
		itsDeployEnemy(31,   new UnityEngine.Vector2(-1400,700), new UnityEngine.Vector3(-1250,700,100), 0.00f, 0);

		yield return null;

		itsDeployEnemy(C.EneZircon,   new UnityEngine.Vector2(-400,200), new UnityEngine.Vector3(-400,200,100), 0.00f, 0);
		itsDeployEnemy(31,   new UnityEngine.Vector2(-200,400), new UnityEngine.Vector3(-200,400,100), 0.00f, 0);

		yield return null;

		itsDeployEnemy(26,   new UnityEngine.Vector2(-200,350), new UnityEngine.Vector3(-100,250,100), 0.00f, 0);
		itsDeployEnemy(26,   new UnityEngine.Vector2(-300,250), new UnityEngine.Vector3(-200,150,100), 0.00f, 0);

		yield return null;

		// The NaijaExcel's position is RandomOnUnitCircle() scaled by 10000. The Mimic's radius is
		// drawn from 3700 to 4300, the same bounds passed as its third argument.
		itsDeployEnemy(C.EneNaijaExcel,	 RandomOnUnitCircle() * +10000,new UnityEngine.Vector3(0,0,10000), 0.00f, -10);
		if (10 < SortieManager.RefLongLevel()) {
			itsDeployEnemy(C.EneMimic, RandomOnUnitCircle() * UnityEngine.Random.Range(3700f,4300f), new UnityEngine.Vector3(3700f,4300f,0), 0.00f, 0);
		}
		if (DateTimeUtil.CheckNewYear(false)) {
			itsDeployEnemy(C.EneFKBunny, new UnityEngine.Vector2(280,280), new UnityEngine.Vector3(220,220,80), 0.00f, 0);
		}
		if (DateTimeUtil.CheckAprilFool(true)) {
			itsDeployEnemy(C.EneShipSailing,    new UnityEngine.Vector2(0,-390),new UnityEngine.Vector3(0,0,250), 0.00f, 1);
		}
		// All three conditions must hold: minute 30 or less, hour equal to 2, and Random.value
		// under 0.3. Within that window, about three calls in ten deploy the Pigeon.
		if (DateTimeUtil.GetMinute(true) <= 30 && DateTimeUtil.GetHour(true) == 2 && UnityEngine.Random.value < 0.3f) {
			itsDeployEnemy(C.EnePigeon, new UnityEngine.Vector2(0,-360), new UnityEngine.Vector3(0,0,280), 0.00f, 1);
		}
	}

	public override string GetFieldName()
	{
		return "Blast Zone";
	}
}
