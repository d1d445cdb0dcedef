/*
 * Builds the "Obstinate Troop" wave around (800, 800) by overriding the EnemyField hooks.
 * EnemyInitialize places one enemy. EnemySequence yields between groups so they are deployed in
 * steps: a Soulflower, two interleaved rings, an outer ring of eight with computed directions,
 * then fixed placements. The final step adds extras that depend on level, date, time and chance.
 */
using C = ConstantData;
using UnityEngine;
using System.Collections;

public class EnemyField7 : EnemyField
{
	protected override void EnemyInitialize()
	{
		itsDeployEnemy(63, new Vector2(200f, 200f), new Vector3(200f, 200f, 0f), 0f, 0f);
	}

	protected override IEnumerator EnemySequence()
	{
		yield return null;
		itsDeployEnemy(C.EneSoulflower, new Vector2(itsCenterX, itsCenterY), new Vector3(itsCenterX, itsCenterY, 0f), 0f, 16f);
		yield return null;
		// Two rings of 32. The 185 ring is shifted half a step (PI/32) so its units sit between
		// those at 160, and the inner ring gets a last argument of 13 against 12 for the outer.
		for (int i = 0; i < 32; i++)
		{
			float angle = i * itsPi16;
			float x = Mathf.Sin(angle) * 160f + itsCenterX;
			float y = Mathf.Cos(angle) * 160f + itsCenterY;
			itsDeployEnemy(19, new Vector2(x, y), new Vector3(x, y, 0f), 0f, 13f);
			angle = i * itsPi16 + itsPi32;
			x = Mathf.Sin(angle) * 185f + itsCenterX;
			y = Mathf.Cos(angle) * 185f + itsCenterY;
			itsDeployEnemy(19, new Vector2(x, y), new Vector3(x, y, 0f), 0f, 12f);
		}
		yield return null;
		for (int j = 0; j < 8; j++)
		{
			float angle = j * itsPi04;
			float x = Mathf.Sin(angle) * 270f + itsCenterX;
			float y = Mathf.Cos(angle) * 270f + itsCenterY;
			// Converts the clockwise-from-+Y radian angle to degrees (57.29578 per radian)
			// measured counterclockwise from +X, then adds 360. For j = 0 the unit is straight
			// above the centre and gets 450 (90 + 360). For j = 2 it is to the right and gets 360.
			// Across all j the values stay between 135 and 450.
			float direction = 450f - angle * 57.29578f;
			// Every unit in this ring receives the centre as its Vector3, and the z of 270 equals
			// the ring radius.
			itsDeployEnemy(32, new Vector2(x, y), new Vector3(itsCenterX, itsCenterY, 270f), direction, -1f);
		}
		yield return null;
		itsDeployEnemy(47, new Vector2(800f, 1400f), new Vector3(800f, 1350f, 50f), 0f, 0f);
		itsDeployEnemy(47, new Vector2(1400f, 800f), new Vector3(1350f, 800f, 50f), 0f, 0f);
		itsDeployEnemy(47, new Vector2(580f, 560f), new Vector3(650f, 350f, 100f), 0f, 0f);
		itsDeployEnemy(47, new Vector2(520f, 540f), new Vector3(350f, 650f, 100f), 0f, 0f);
		itsDeployEnemy(47, new Vector2(490f, 490f), new Vector3(425f, 425f, 50f), 0f, 0f);
		yield return null;
		itsDeployEnemy(89, new Vector2(100f, 394f), new Vector3(50f, 330f, 50f), 0f, 0f);
		itsDeployEnemy(89, new Vector2(150f, 392f), new Vector3(75f, 340f, 50f), 0f, 0f);
		itsDeployEnemy(89, new Vector2(200f, 390f), new Vector3(100f, 350f, 50f), 0f, 0f);
		yield return null;
		itsDeployEnemy(67, new Vector2(300f, 200f), new Vector3(100f, 0f, 100f), 0f, 0f);
		// Each of these four sits 35 units further along the diagonal than the one before, and the
		// last argument drops by 1.5 per step: 0, -1.5, -3, -4.5.
		itsDeployEnemy(67, new Vector2(335f, 235f), new Vector3(125f, 0f, 100f), 0f, -1.5f);
		itsDeployEnemy(67, new Vector2(370f, 270f), new Vector3(150f, 0f, 100f), 0f, -3f);
		itsDeployEnemy(67, new Vector2(405f, 305f), new Vector3(175f, 0f, 100f), 0f, -4.5f);
		yield return null;
		itsDeployEnemy(94, new Vector2(550f, 200f), new Vector3(400f, 400f, 100f), 0f, 0f);
		itsDeployEnemy(94, new Vector2(60f, 300f), new Vector3(150f, 150f, 100f), 0f, 0f);
		yield return null;
		itsDeployEnemy(C.EneNaijaExcel, RandomOnUnitCircle() * 10000f, new Vector3(0f, 0f, 10000f), 0f, -10f);
		itsDeployEnemy(98, new Vector2(-770f, -770f), new Vector3(-770f, -770f, 0f), 0f, 15f);
		itsDeployEnemy(93, new Vector2(-650f, -700f), new Vector3(-700f, -700f, 50f), 0f, 13f);
		// The Mimic is added only above level 10, at a random direction scaled to 3700 to 4300
		// units.
		if (10 < SortieManager.RefLongLevel())
		{
			itsDeployEnemy(C.EneMimic, RandomOnUnitCircle() * Random.Range(3700f, 4300f), new Vector3(3700f, 4300f, 0f), 0f, 0f);
		}
		if (DateTimeUtil.CheckAprilFool(true))
		{
			itsDeployEnemy(C.EneShipSailing, new Vector2(0f, -390f), new Vector3(0f, 0f, 250f), 0f, 1f);
		}
		// Minute 30 is included, so this covers 2:00 through 2:30, with a 30% roll on top.
		if (DateTimeUtil.GetMinute(true) <= 30 && DateTimeUtil.GetHour(true) == 2 && Random.value < 0.3f)
		{
			itsDeployEnemy(C.EnePigeon, new Vector2(0f, -360f), new Vector3(0f, 0f, 280f), 0f, 1f);
		}
	}

	public override string GetFieldName()
	{
		return "Obstinate Troop";
	}

	private readonly float itsCenterX = 800f;

	private readonly float itsCenterY = 800f;

	private readonly float itsPi04 = Mathf.PI / 4;

	/// <summary>
	/// PI/16 gives 32 ring positions, and PI/32 is the half-step offset between the two rings.
	/// </summary>
	private readonly float itsPi16 = Mathf.PI / 16;

	private readonly float itsPi32 = Mathf.PI / 32;
}
