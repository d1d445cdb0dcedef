/*
 * Builds the "Tricky Base" wave through the two EnemyField hooks. EnemyInitialize places a single
 * enemy. EnemySequence yields between groups, so whatever drives the enumerator deploys the stage
 * in steps. The groups centre on (-700, 700): a Soulflower, clustered Falcons and interleaved
 * Anemone rings, then fixed placements, and finally extras that depend on level, date, time and
 * chance.
 */
using C = ConstantData;
using UnityEngine;
using System.Collections;

public class EnemyField6 : EnemyField
{
	protected override void EnemyInitialize()
	{
		itsDeployEnemy(63, new Vector2(-200f, 200f), new Vector3(-200f, 200f, 0f), 0f, 0f);
	}

	protected override IEnumerator EnemySequence()
	{
		yield return null;
		itsDeployEnemy(C.EneSoulflower, new Vector2(itsCenterX, itsCenterY), new Vector3(itsCenterX, itsCenterY, 0f), 0f, 13f);
		yield return null;
		// Eight clusters of eight Falcons, 64 in all. Cluster centres lie 75 units from the field
		// centre, and each Falcon sits 15 units from its cluster centre.
		for (int i = 0; i < 8; i++)
		{
			// Angles run clockwise from +Y because x uses Sin and y uses Cos. For i = 2 the angle
			// is PI/2, which gives a cluster centre of (-625, 700).
			float baseX = Mathf.Sin(i * itsPi04) * 75f + itsCenterX;
			float baseY = Mathf.Cos(i * itsPi04) * 75f + itsCenterY;
			for (int j = 0; j < 8; j++)
			{
				float angle = j * itsPi04;
				float x = Mathf.Sin(angle) * 15f + baseX;
				float y = Mathf.Cos(angle) * 15f + baseY;
				itsDeployEnemy(C.EneFalcon, new Vector2(x, y), new Vector3(x, y, 0f), 0f, 11f);
			}
		}
		yield return null;
		for (int k = 0; k < 32; k++)
		{
			float angle = k * itsPi16;
			float innerX = Mathf.Sin(angle) * 160f + itsCenterX;
			float innerY = Mathf.Cos(angle) * 160f + itsCenterY;
			itsDeployEnemy(C.EneAnemone, new Vector2(innerX, innerY), new Vector3(innerX, innerY, 0f), 0f, 10f);
			// Adding half a step (PI/32) places each outer Anemone between two inner ones, so the
			// 185-radius ring interleaves with the 160-radius ring.
			angle = k * itsPi16 + itsPi32;
			float outerX = Mathf.Sin(angle) * 185f + itsCenterX;
			float outerY = Mathf.Cos(angle) * 185f + itsCenterY;
			itsDeployEnemy(C.EneAnemone, new Vector2(outerX, outerY), new Vector3(outerX, outerY, 0f), 0f, 10f);
		}
		yield return null;
		itsDeployEnemy(84, new Vector2(-700f, 1220f), new Vector3(-700f, 1220f, 0f), 0f, 0f);
		itsDeployEnemy(84, new Vector2(-1220f, 700f), new Vector3(-1220f, 700f, 0f), 0f, 0f);
		itsDeployEnemy(84, new Vector2(-700f, 180f), new Vector3(-700f, 180f, 0f), 0f, 0f);
		itsDeployEnemy(84, new Vector2(-180f, 700f), new Vector3(-180f, 700f, 0f), 0f, 0f);
		itsDeployEnemy(84, new Vector2(-395f, 100f), new Vector3(-200f, 50f, 100f), 0f, 0f);
		itsDeployEnemy(84, new Vector2(-355f, 200f), new Vector3(-200f, 150f, 100f), 0f, 0f);
		yield return null;
		itsDeployEnemy(72, new Vector2(-430f, 450f), new Vector3(-430f, 450f, 0f), 0f, 0f);
		itsDeployEnemy(72, new Vector2(-450f, 430f), new Vector3(-450f, 430f, 0f), 0f, 0f);
		itsDeployEnemy(72, new Vector2(-480f, 250f), new Vector3(-100f, 50f, 0f), 0f, -1f);
		itsDeployEnemy(72, new Vector2(-350f, 300f), new Vector3(-200f, 100f, 100f), 0f, -1f);
		itsDeployEnemy(72, new Vector2(-250f, 300f), new Vector3(-100f, 200f, 100f), 0f, 0f);
		yield return null;
		itsDeployEnemy(94, new Vector2(-550f, 200f), new Vector3(-350f, 350f, 100f), 0f, 0f);
		itsDeployEnemy(94, new Vector2(-50f, 300f), new Vector3(-150f, 150f, 100f), 0f, 0f);
		yield return null;
		itsDeployEnemy(C.EneNaijaExcel, RandomOnUnitCircle() * 10000f, new Vector3(0f, 0f, 10000f), 0f, -10f);
		itsDeployEnemy(98, new Vector2(770f, -770f), new Vector3(770f, -770f, 0f), 0f, 15f);
		itsDeployEnemy(93, new Vector2(650f, -700f), new Vector3(700f, -700f, 50f), 0f, 13f);
		// The Mimic is added only when the level is strictly above 10.
		if (10 < SortieManager.RefLongLevel())
		{
			itsDeployEnemy(C.EneMimic, RandomOnUnitCircle() * Random.Range(3700f, 4300f), new Vector3(3700f, 4300f, 0f), 0f, 0f);
		}
		if (DateTimeUtil.CheckAprilFool(true))
		{
			itsDeployEnemy(C.EneShipSailing, new Vector2(0f, -390f), new Vector3(0f, 0f, 250f), 0f, 1f);
		}
		// Minute 30 counts, so the window is 2:00 through 2:30, and even then the Pigeon appears
		// only when Random.value falls below 0.3.
		if (DateTimeUtil.GetMinute(true) <= 30 && DateTimeUtil.GetHour(true) == 2 && Random.value < 0.3f)
		{
			itsDeployEnemy(C.EnePigeon, new Vector2(0f, -360f), new Vector3(0f, 0f, 280f), 0f, 1f);
		}
	}

	public override string GetFieldName()
	{
		return "Tricky Base";
	}

	private readonly float itsCenterX = -700f;

	private readonly float itsCenterY = 700f;

	/// <summary>
	/// PI/4 gives 8 positions per turn, PI/16 gives 32, and PI/32 is half a PI/16 step.
	/// </summary>
	private readonly float itsPi04 = Mathf.PI / 4;

	private readonly float itsPi16 = Mathf.PI / 16;

	private readonly float itsPi32 = Mathf.PI / 32;
}
