/*
 * Builds an enemy field centered at (-800, 800). EnemyInitialize deploys one enemy at (-200, 200).
 * EnemySequence yields, then deploys the Soulflower, three rings of CypherRays, three hand-placed
 * groups and conditional extras, yielding after each group. Most hand-placed enemies come in pairs
 * mirrored across the diagonal y = -x, which runs through the center, so the layout is close to
 * symmetric about it. GetFieldName returns the label.
 */
using C = ConstantData;

public class EnemyField4 : EnemyField
{
	private readonly float itsCenterX = -800;
	private readonly float itsCenterY = 800;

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

		itsDeployEnemy(C.EneSoulflower, new UnityEngine.Vector2(itsCenterX, itsCenterY), new UnityEngine.Vector3(itsCenterX, itsCenterY, 0), 0.00f, 16);
		yield return null;

		// Each pass places one CypherRay at radius 100 and another at 150 on the same spoke,
		// giving 32 in all. Their last arguments are 14 and 13.
		for (int i = 0; i < 16; i++)
		{
			float theta = i * itsPi08;

			theX = UnityEngine.Mathf.Sin(theta) * 100 + itsCenterX;
			theY = UnityEngine.Mathf.Cos(theta) * 100 + itsCenterY;
			itsDeployEnemy(C.EneCypherRay, new UnityEngine.Vector2(theX,theY), new UnityEngine.Vector3(theX,theY,0), 0.00f, 14);

			theX = UnityEngine.Mathf.Sin(theta) * 150 + itsCenterX;
			theY = UnityEngine.Mathf.Cos(theta) * 150 + itsCenterY;
			itsDeployEnemy(C.EneCypherRay, new UnityEngine.Vector2(theX,theY), new UnityEngine.Vector3(theX,theY,0), 0.00f, 13);
		}

		yield return null;

		// The 250 ring doubles to 32 points at PI/16, so its spacing of about 49 units stays close
		// to the inner rings' 39 and 59.
		for (int i = 0; i < 32; i++)
		{
			float theta = i * itsPi16;

			theX = UnityEngine.Mathf.Sin(theta) * 250 + itsCenterX;
			theY = UnityEngine.Mathf.Cos(theta) * 250 + itsCenterY;
			itsDeployEnemy(C.EneCypherRay, new UnityEngine.Vector2(theX,theY), new UnityEngine.Vector3(theX,theY,0), 0.00f, 11);
		}

		yield return null;

		// The three enemies stacked at x = -450 mirror the three at y = 450. Swapping x and y and
		// negating both maps (-450, 0) to (0, 450), and maps the area (-400, 200) to (-200, 400).
		itsDeployEnemy(1,   new UnityEngine.Vector2(-450,0), new UnityEngine.Vector3(-400,200,50), 0.00f, 0);
		itsDeployEnemy(1,   new UnityEngine.Vector2(-450,100), new UnityEngine.Vector3(-400,250,50), 0.00f, 0);
		itsDeployEnemy(1,   new UnityEngine.Vector2(-450,200), new UnityEngine.Vector3(-400,300,50), 0.00f, 0);
		itsDeployEnemy(1,   new UnityEngine.Vector2(0,450), new UnityEngine.Vector3(-200,400,50), 0.00f, 0);
		itsDeployEnemy(1,   new UnityEngine.Vector2(100,450), new UnityEngine.Vector3(-250,400,50), 0.00f, 0);
		itsDeployEnemy(1,   new UnityEngine.Vector2(200,450), new UnityEngine.Vector3(-300,400,50), 0.00f, 0);

		yield return null;

		// These are four pairs mirrored by the same y = -x reflection. For example, (-900, 400)
		// pairs with (-400, 900), and the area (-800, 300) pairs with (-300, 800).
		itsDeployEnemy(40,   new UnityEngine.Vector2(-700,1400), new UnityEngine.Vector3(-800,1400,100), 0.00f, 0);
		itsDeployEnemy(40,   new UnityEngine.Vector2(-1400,700), new UnityEngine.Vector3(-1400,800,100), 0.00f, 0);
		itsDeployEnemy(40,   new UnityEngine.Vector2(-900,400), new UnityEngine.Vector3(-800,300,100), 0.00f, 0);
		itsDeployEnemy(40,   new UnityEngine.Vector2(-700,400), new UnityEngine.Vector3(-600,300,100), 0.00f, 0);
		itsDeployEnemy(40,   new UnityEngine.Vector2(-400,900), new UnityEngine.Vector3(-300,800,100), 0.00f, 0);
		itsDeployEnemy(40,   new UnityEngine.Vector2(-400,700), new UnityEngine.Vector3(-300,600,100), 0.00f, 0);
		itsDeployEnemy(40,   new UnityEngine.Vector2(-290,310), new UnityEngine.Vector3(-50,350,50), 0.00f, 0);
		itsDeployEnemy(40,   new UnityEngine.Vector2(-310,290), new UnityEngine.Vector3(-350,50,50), 0.00f, 0);

		yield return null;

		// The first four have areas equal to their positions and form two mirrored pairs. The next
		// two mirror each other and both pass 4.5. The last two mirror in position and area but
		// pass 3 and 0 as their last argument.
		itsDeployEnemy(58,   new UnityEngine.Vector2(-800,300), new UnityEngine.Vector3(-800,300,50), 0.00f, 0);
		itsDeployEnemy(58,   new UnityEngine.Vector2(-300,800), new UnityEngine.Vector3(-300,800,50), 0.00f, 0);
		itsDeployEnemy(58,   new UnityEngine.Vector2(-500,100), new UnityEngine.Vector3(-500,100,50), 0.00f, 0);
		itsDeployEnemy(58,   new UnityEngine.Vector2(-100,500), new UnityEngine.Vector3(-100,500,50), 0.00f, 0);
		itsDeployEnemy(58,   new UnityEngine.Vector2(-200,300), new UnityEngine.Vector3(-100,300,50), 0.00f, 4.5f);
		itsDeployEnemy(58,   new UnityEngine.Vector2(-300,200), new UnityEngine.Vector3(-300,100,50), 0.00f, 4.5f);
		itsDeployEnemy(58,   new UnityEngine.Vector2(-200,250), new UnityEngine.Vector3(0,250,50), 0.00f, 3);
		itsDeployEnemy(58,   new UnityEngine.Vector2(-250,200), new UnityEngine.Vector3(-250,0,50), 0.00f, 0);

		yield return null;

		// The NaijaExcel's position is RandomOnUnitCircle() scaled by 10000 and does not depend on
		// this field's center.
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
		return "Rushers Front";
	}
}
