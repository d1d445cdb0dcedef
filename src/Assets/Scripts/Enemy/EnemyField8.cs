/*
 * Builds the "Turbulent Path" wave around (-1000, 1000) by overriding the EnemyField hooks.
 * EnemySequence yields between groups. It places a Soulflower, three rings of 96 units in total,
 * and several fixed groups set out as mirror pairs across the line y = -x through the centre. It
 * then places eight Falcon clusters and ends with level-, date- and chance-based extras.
 */
using C = ConstantData;
using System;
using UnityEngine;
using System.Collections;

public class EnemyField8 : EnemyField
{
	protected override void EnemyInitialize()
	{
		itsDeployEnemy(63, new Vector2(-200f, 200f), new Vector3(-200f, 200f, 0f), 0f, 0f);
	}

	protected override IEnumerator EnemySequence()
	{
		yield return null;
		itsDeployEnemy(C.EneSoulflower, new Vector2(itsCenterX, itsCenterY), new Vector3(itsCenterX, itsCenterY, 0f), 0f, 22f);
		yield return null;
		int i = 0;
		// Three rings of 32 units. The 160 and 210 rings share the same angles, while the 185 ring
		// is shifted half a step (PI/32) so its units fall between them.
		while (i < 32)
		{
			float angle = i * itsPi16;
			float x = Mathf.Sin(angle) * 160f + itsCenterX;
			float y = Mathf.Cos(angle) * 160f + itsCenterY;
			itsDeployEnemy(19, new Vector2(x, y), new Vector3(x, y, 0f), 0f, 19f);
			x = Mathf.Sin(angle) * 210f + itsCenterX;
			y = Mathf.Cos(angle) * 210f + itsCenterY;
			itsDeployEnemy(19, new Vector2(x, y), new Vector3(x, y, 0f), 0f, 18f);
			angle = i * itsPi16 + itsPi32;
			x = Mathf.Sin(angle) * 185f + itsCenterX;
			y = Mathf.Cos(angle) * 185f + itsCenterY;
			itsDeployEnemy(19, new Vector2(x, y), new Vector3(x, y, 0f), 0f, 18f);
			i++;
		}
		yield return null;
		// Each consecutive pair mirrors across y = -x; for example, (-1500, 1000) swaps to (-1000,
		// 1500).
		itsDeployEnemy(88, new Vector2(-1500f, 1000f), new Vector3(-1500f, 1000f, 0f), 0f, 0f);
		itsDeployEnemy(88, new Vector2(-1000f, 1500f), new Vector3(-1000f, 1500f, 0f), 0f, 0f);
		itsDeployEnemy(88, new Vector2(-700f, 1000f), new Vector3(-700f, 1000f, 0f), 0f, 0f);
		itsDeployEnemy(88, new Vector2(-1000f, 700f), new Vector3(-1000f, 700f, 0f), 0f, 0f);
		yield return null;
		itsDeployEnemy(77, new Vector2(-800f, 750f), new Vector3(-800f, 750f, 0f), 0f, 0f);
		itsDeployEnemy(77, new Vector2(-650f, 700f), new Vector3(-650f, 700f, 0f), 0f, 0f);
		itsDeployEnemy(77, new Vector2(-600f, 550f), new Vector3(-600f, 550f, 0f), 0f, 0f);
		itsDeployEnemy(77, new Vector2(-450f, 500f), new Vector3(-450f, 500f, 0f), 0f, 0f);
		yield return null;
		// Same mirror pairing as above: each line's (x, y) is the next line's (-y, -x).
		itsDeployEnemy(61, new Vector2(-1000f, 500f), new Vector3(-1000f, 500f, 0f), 0f, 0f);
		itsDeployEnemy(61, new Vector2(-500f, 1000f), new Vector3(-500f, 1000f, 0f), 0f, 0f);
		itsDeployEnemy(61, new Vector2(-800f, 400f), new Vector3(-800f, 400f, 0f), 0f, 0f);
		itsDeployEnemy(61, new Vector2(-400f, 800f), new Vector3(-400f, 800f, 0f), 0f, 0f);
		itsDeployEnemy(61, new Vector2(-600f, 300f), new Vector3(-600f, 300f, 0f), 0f, 0f);
		itsDeployEnemy(61, new Vector2(-300f, 600f), new Vector3(-300f, 600f, 0f), 0f, 0f);
		itsDeployEnemy(61, new Vector2(-400f, 100f), new Vector3(-400f, 100f, 0f), 0f, 0f);
		itsDeployEnemy(61, new Vector2(-100f, 400f), new Vector3(-100f, 400f, 0f), 0f, 0f);
		yield return null;
		// i is left at 32 by the first loop and must be reset before it is reused here.
		i = 0;
		while (i < 8)
		{
			float angle = i * itsPi04;
			// A shared 15-unit offset, so each of the eight Falcons placed per pass sits on a
			// small circle around its own fixed cluster centre. The eight clusters hold 64 Falcons
			// in total.
			float offsetX = Mathf.Sin(angle) * 15f;
			float offsetY = Mathf.Cos(angle) * 15f;
			// The cluster centres come in pairs mirrored across y = -x, and each pair shares its
			// last argument: 3, 29, 26 and 41. (-250, 400) and (-1750, 1600) are point reflections
			// of each other through (-1000, 1000).
			float x = offsetX - 250f;
			float y = offsetY + 400f;
			itsDeployEnemy(C.EneFalcon, new Vector2(x, y), new Vector3(x, y, 0f), 0f, 3f);
			x = offsetX - 400f;
			y = offsetY + 250f;
			itsDeployEnemy(C.EneFalcon, new Vector2(x, y), new Vector3(x, y, 0f), 0f, 3f);
			x = offsetX - 1750f;
			y = offsetY + 400f;
			itsDeployEnemy(C.EneFalcon, new Vector2(x, y), new Vector3(x, y, 0f), 0f, 29f);
			x = offsetX - 1600f;
			y = offsetY + 250f;
			itsDeployEnemy(C.EneFalcon, new Vector2(x, y), new Vector3(x, y, 0f), 0f, 26f);
			x = offsetX - 250f;
			y = offsetY + 1600f;
			itsDeployEnemy(C.EneFalcon, new Vector2(x, y), new Vector3(x, y, 0f), 0f, 26f);
			x = offsetX - 400f;
			y = offsetY + 1750f;
			itsDeployEnemy(C.EneFalcon, new Vector2(x, y), new Vector3(x, y, 0f), 0f, 29f);
			x = offsetX - 1750f;
			y = offsetY + 1600f;
			itsDeployEnemy(C.EneFalcon, new Vector2(x, y), new Vector3(x, y, 0f), 0f, 41f);
			x = offsetX - 1600f;
			y = offsetY + 1750f;
			itsDeployEnemy(C.EneFalcon, new Vector2(x, y), new Vector3(x, y, 0f), 0f, 41f);
			i++;
		}
		yield return null;
		itsDeployEnemy(59, new Vector2(-150f, 310f), new Vector3(-50f, 350f, 50f), 0f, 0f);
		itsDeployEnemy(59, new Vector2(-200f, 310f), new Vector3(-150f, 350f, 50f), 0f, 0f);
		// Along these three the last argument steps -2.5, -1.5, 0 as the Vector3 y rises from -50
		// to 50.
		itsDeployEnemy(59, new Vector2(-360f, 250f), new Vector3(-100f, -50f, 100f), 0f, -2.5f);
		itsDeployEnemy(59, new Vector2(-340f, 200f), new Vector3(-100f, 0f, 100f), 0f, -1.5f);
		itsDeployEnemy(59, new Vector2(-300f, 100f), new Vector3(-100f, 50f, 100f), 0f, 0f);
		yield return null;
		itsDeployEnemy(94, new Vector2(-250f, 600f), new Vector3(-750f, 750f, 100f), 0f, 0f);
		itsDeployEnemy(94, new Vector2(-550f, 200f), new Vector3(-450f, 450f, 150f), 0f, 0f);
		itsDeployEnemy(94, new Vector2(-50f, 300f), new Vector3(-150f, 150f, 100f), 0f, 0f);
		yield return null;
		// The Naija Excel's position is the RandomOnUnitCircle result scaled by 10000, with the
		// same 10000 as the Vector3 z.
		itsDeployEnemy(C.EneNaijaExcel, RandomOnUnitCircle() * 10000f, new Vector3(0f, 0f, 10000f), 0f, -10f);
		itsDeployEnemy(98, new Vector2(770f, -770f), new Vector3(770f, -770f, 0f), 0f, 15f);
		itsDeployEnemy(93, new Vector2(650f, -700f), new Vector3(700f, -700f, 50f), 0f, 13f);
		// Strictly above level 10 only, at a random direction scaled between 3700 and 4300.
		if (10 < SortieManager.RefLongLevel())
		{
			itsDeployEnemy(C.EneMimic, RandomOnUnitCircle() * UnityEngine.Random.Range(3700f, 4300f), new Vector3(3700f, 4300f, 0f), 0f, 0f);
		}
		if (DateTimeUtil.CheckAprilFool(true))
		{
			itsDeployEnemy(C.EneShipSailing, new Vector2(0f, -390f), new Vector3(0f, 0f, 250f), 0f, 1f);
		}
		// Minute 30 is inclusive, so the window is 2:00 to 2:30, then a further 30% roll.
		if (DateTimeUtil.GetMinute(true) <= 30 && DateTimeUtil.GetHour(true) == 2 && UnityEngine.Random.value < 0.3f)
		{
			itsDeployEnemy(C.EnePigeon, new Vector2(0f, -360f), new Vector3(0f, 0f, 280f), 0f, 1f);
		}
	}

	public override string GetFieldName()
	{
		return "Turbulent Path";
	}

	/// <summary>
	/// Centre shared by the Soulflower and the three rings. The fixed groups are mirrored across y
	/// = -x, which passes through this point.
	/// </summary>
	private readonly float itsCenterX = -1000f;

	private readonly float itsCenterY = 1000f;

	/// <summary>
	/// PI/4 gives the eight Falcon positions per cluster, PI/16 gives the 32 ring positions, and
	/// PI/32 is the half-step shift.
	/// </summary>
	private readonly float itsPi04 = Mathf.PI / 4;

	private readonly float itsPi16 = Mathf.PI / 16;

	private readonly float itsPi32 = Mathf.PI / 32;
}
