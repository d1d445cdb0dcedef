using UnityEngine;
using System.Collections;

public class EnemyField6 : EnemyField
{
	protected override void EnemyInitialize()
	{
		this.itsDeployEnemy(63, new Vector2(-200f, 200f), new Vector3(-200f, 200f, 0f), 0f, 0f);
	}

	protected override IEnumerator EnemySequence()
	{
		yield return null;
		this.itsDeployEnemy(35, new Vector2(this.itsCenterX, this.itsCenterY), new Vector3(this.itsCenterX, this.itsCenterY, 0f), 0f, 13f);
		yield return null;
		for (int i = 0; i < 8; i++)
		{
			float num = Mathf.Sin((float)i * this.itsPi04) * 75f + this.itsCenterX;
			float num2 = Mathf.Cos((float)i * this.itsPi04) * 75f + this.itsCenterY;
			for (int j = 0; j < 8; j++)
			{
				float num3 = (float)j * this.itsPi04;
				float x = Mathf.Sin(num3) * 15f + num;
				float y = Mathf.Cos(num3) * 15f + num2;
				this.itsDeployEnemy(22, new Vector2(x, y), new Vector3(x, y, 0f), 0f, 11f);
			}
		}
		yield return null;
		for (int k = 0; k < 32; k++)
		{
			float num4 = (float)k * this.itsPi16;
			float num5 = Mathf.Sin(num4) * 160f + this.itsCenterX;
			float num6 = Mathf.Cos(num4) * 160f + this.itsCenterY;
			this.itsDeployEnemy(16, new Vector2(num5, num6), new Vector3(num5, num6, 0f), 0f, 10f);
			num4 = (float)k * this.itsPi16 + this.itsPi32;
			float num7 = Mathf.Sin(num4) * 185f + this.itsCenterX;
			float num8 = Mathf.Cos(num4) * 185f + this.itsCenterY;
			this.itsDeployEnemy(16, new Vector2(num7, num8), new Vector3(num7, num8, 0f), 0f, 10f);
		}
		yield return null;
		this.itsDeployEnemy(84, new Vector2(-700f, 1220f), new Vector3(-700f, 1220f, 0f), 0f, 0f);
		this.itsDeployEnemy(84, new Vector2(-1220f, 700f), new Vector3(-1220f, 700f, 0f), 0f, 0f);
		this.itsDeployEnemy(84, new Vector2(-700f, 180f), new Vector3(-700f, 180f, 0f), 0f, 0f);
		this.itsDeployEnemy(84, new Vector2(-180f, 700f), new Vector3(-180f, 700f, 0f), 0f, 0f);
		this.itsDeployEnemy(84, new Vector2(-395f, 100f), new Vector3(-200f, 50f, 100f), 0f, 0f);
		this.itsDeployEnemy(84, new Vector2(-355f, 200f), new Vector3(-200f, 150f, 100f), 0f, 0f);
		yield return null;
		this.itsDeployEnemy(72, new Vector2(-430f, 450f), new Vector3(-430f, 450f, 0f), 0f, 0f);
		this.itsDeployEnemy(72, new Vector2(-450f, 430f), new Vector3(-450f, 430f, 0f), 0f, 0f);
		this.itsDeployEnemy(72, new Vector2(-480f, 250f), new Vector3(-100f, 50f, 0f), 0f, -1f);
		this.itsDeployEnemy(72, new Vector2(-350f, 300f), new Vector3(-200f, 100f, 100f), 0f, -1f);
		this.itsDeployEnemy(72, new Vector2(-250f, 300f), new Vector3(-100f, 200f, 100f), 0f, 0f);
		yield return null;
		this.itsDeployEnemy(94, new Vector2(-550f, 200f), new Vector3(-350f, 350f, 100f), 0f, 0f);
		this.itsDeployEnemy(94, new Vector2(-50f, 300f), new Vector3(-150f, 150f, 100f), 0f, 0f);
		yield return null;
		this.itsDeployEnemy(99, base.RandomOnUnitCircle() * 10000f, new Vector3(0f, 0f, 10000f), 0f, -10f);
		this.itsDeployEnemy(98, new Vector2(770f, -770f), new Vector3(770f, -770f, 0f), 0f, 15f);
		this.itsDeployEnemy(93, new Vector2(650f, -700f), new Vector3(700f, -700f, 50f), 0f, 13f);
		if (10 < SortieManager.RefLongLevel())
		{
			this.itsDeployEnemy(66, base.RandomOnUnitCircle() * Random.Range(3700f, 4300f), new Vector3(3700f, 4300f, 0f), 0f, 0f);
		}
		if (DateTimeUtil.CheckAprilFool(true))
		{
			this.itsDeployEnemy(3, new Vector2(0f, -390f), new Vector3(0f, 0f, 250f), 0f, 1f);
		}
		if (DateTimeUtil.GetMinute(true) <= 30 && DateTimeUtil.GetHour(true) == 2 && Random.value < 0.3f)
		{
			this.itsDeployEnemy(87, new Vector2(0f, -360f), new Vector3(0f, 0f, 280f), 0f, 1f);
		}
		yield break;
	}

	public override string GetFieldName()
	{
		return "Tricky Base";
	}

	private readonly float itsCenterX = -700f;

	private readonly float itsCenterY = 700f;

	private readonly float itsPi04 = 0.7853982f;

	private readonly float itsPi16 = 0.19634955f;

	private readonly float itsPi32 = 0.09817477f;
}
