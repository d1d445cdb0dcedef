using System;
using UnityEngine;
using System.Collections;

public class EnemyField8 : EnemyField
{
	protected override void EnemyInitialize()
	{
		this.itsDeployEnemy(63, new Vector2(-200f, 200f), new Vector3(-200f, 200f, 0f), 0f, 0f);
	}

	protected override IEnumerator EnemySequence()
	{
		yield return null;
		this.itsDeployEnemy(35, new Vector2(this.itsCenterX, this.itsCenterY), new Vector3(this.itsCenterX, this.itsCenterY, 0f), 0f, 22f);
		yield return null;
		int num = 0;
		while (num < 32)
		{
			float num2 = (float)num * this.itsPi16;
			float num3 = Mathf.Sin(num2) * 160f + this.itsCenterX;
			float num4 = Mathf.Cos(num2) * 160f + this.itsCenterY;
			this.itsDeployEnemy(19, new Vector2(num3, num4), new Vector3(num3, num4, 0f), 0f, 19f);
			num3 = Mathf.Sin(num2) * 210f + this.itsCenterX;
			num4 = Mathf.Cos(num2) * 210f + this.itsCenterY;
			this.itsDeployEnemy(19, new Vector2(num3, num4), new Vector3(num3, num4, 0f), 0f, 18f);
			num2 = (float)num * this.itsPi16 + this.itsPi32;
			num3 = Mathf.Sin(num2) * 185f + this.itsCenterX;
			num4 = Mathf.Cos(num2) * 185f + this.itsCenterY;
			this.itsDeployEnemy(19, new Vector2(num3, num4), new Vector3(num3, num4, 0f), 0f, 18f);
			int num5 = num;
			num = num5 + 1;
		}
		yield return null;
		this.itsDeployEnemy(88, new Vector2(-1500f, 1000f), new Vector3(-1500f, 1000f, 0f), 0f, 0f);
		this.itsDeployEnemy(88, new Vector2(-1000f, 1500f), new Vector3(-1000f, 1500f, 0f), 0f, 0f);
		this.itsDeployEnemy(88, new Vector2(-700f, 1000f), new Vector3(-700f, 1000f, 0f), 0f, 0f);
		this.itsDeployEnemy(88, new Vector2(-1000f, 700f), new Vector3(-1000f, 700f, 0f), 0f, 0f);
		yield return null;
		this.itsDeployEnemy(77, new Vector2(-800f, 750f), new Vector3(-800f, 750f, 0f), 0f, 0f);
		this.itsDeployEnemy(77, new Vector2(-650f, 700f), new Vector3(-650f, 700f, 0f), 0f, 0f);
		this.itsDeployEnemy(77, new Vector2(-600f, 550f), new Vector3(-600f, 550f, 0f), 0f, 0f);
		this.itsDeployEnemy(77, new Vector2(-450f, 500f), new Vector3(-450f, 500f, 0f), 0f, 0f);
		yield return null;
		this.itsDeployEnemy(61, new Vector2(-1000f, 500f), new Vector3(-1000f, 500f, 0f), 0f, 0f);
		this.itsDeployEnemy(61, new Vector2(-500f, 1000f), new Vector3(-500f, 1000f, 0f), 0f, 0f);
		this.itsDeployEnemy(61, new Vector2(-800f, 400f), new Vector3(-800f, 400f, 0f), 0f, 0f);
		this.itsDeployEnemy(61, new Vector2(-400f, 800f), new Vector3(-400f, 800f, 0f), 0f, 0f);
		this.itsDeployEnemy(61, new Vector2(-600f, 300f), new Vector3(-600f, 300f, 0f), 0f, 0f);
		this.itsDeployEnemy(61, new Vector2(-300f, 600f), new Vector3(-300f, 600f, 0f), 0f, 0f);
		this.itsDeployEnemy(61, new Vector2(-400f, 100f), new Vector3(-400f, 100f, 0f), 0f, 0f);
		this.itsDeployEnemy(61, new Vector2(-100f, 400f), new Vector3(-100f, 400f, 0f), 0f, 0f);
		yield return null;
		num = 0;
		while (num < 8)
		{
			float num6 = (float)num * this.itsPi04;
			float num7 = Mathf.Sin(num6) * 15f;
			float num8 = Mathf.Cos(num6) * 15f;
			float num3 = num7 - 250f;
			float num4 = num8 + 400f;
			this.itsDeployEnemy(22, new Vector2(num3, num4), new Vector3(num3, num4, 0f), 0f, 3f);
			num3 = num7 - 400f;
			num4 = num8 + 250f;
			this.itsDeployEnemy(22, new Vector2(num3, num4), new Vector3(num3, num4, 0f), 0f, 3f);
			num3 = num7 - 1750f;
			num4 = num8 + 400f;
			this.itsDeployEnemy(22, new Vector2(num3, num4), new Vector3(num3, num4, 0f), 0f, 29f);
			num3 = num7 - 1600f;
			num4 = num8 + 250f;
			this.itsDeployEnemy(22, new Vector2(num3, num4), new Vector3(num3, num4, 0f), 0f, 26f);
			num3 = num7 - 250f;
			num4 = num8 + 1600f;
			this.itsDeployEnemy(22, new Vector2(num3, num4), new Vector3(num3, num4, 0f), 0f, 26f);
			num3 = num7 - 400f;
			num4 = num8 + 1750f;
			this.itsDeployEnemy(22, new Vector2(num3, num4), new Vector3(num3, num4, 0f), 0f, 29f);
			num3 = num7 - 1750f;
			num4 = num8 + 1600f;
			this.itsDeployEnemy(22, new Vector2(num3, num4), new Vector3(num3, num4, 0f), 0f, 41f);
			num3 = num7 - 1600f;
			num4 = num8 + 1750f;
			this.itsDeployEnemy(22, new Vector2(num3, num4), new Vector3(num3, num4, 0f), 0f, 41f);
			int num5 = num;
			num = num5 + 1;
		}
		yield return null;
		this.itsDeployEnemy(59, new Vector2(-150f, 310f), new Vector3(-50f, 350f, 50f), 0f, 0f);
		this.itsDeployEnemy(59, new Vector2(-200f, 310f), new Vector3(-150f, 350f, 50f), 0f, 0f);
		this.itsDeployEnemy(59, new Vector2(-360f, 250f), new Vector3(-100f, -50f, 100f), 0f, -2.5f);
		this.itsDeployEnemy(59, new Vector2(-340f, 200f), new Vector3(-100f, 0f, 100f), 0f, -1.5f);
		this.itsDeployEnemy(59, new Vector2(-300f, 100f), new Vector3(-100f, 50f, 100f), 0f, 0f);
		yield return null;
		this.itsDeployEnemy(94, new Vector2(-250f, 600f), new Vector3(-750f, 750f, 100f), 0f, 0f);
		this.itsDeployEnemy(94, new Vector2(-550f, 200f), new Vector3(-450f, 450f, 150f), 0f, 0f);
		this.itsDeployEnemy(94, new Vector2(-50f, 300f), new Vector3(-150f, 150f, 100f), 0f, 0f);
		yield return null;
		this.itsDeployEnemy(99, base.RandomOnUnitCircle() * 10000f, new Vector3(0f, 0f, 10000f), 0f, -10f);
		this.itsDeployEnemy(98, new Vector2(770f, -770f), new Vector3(770f, -770f, 0f), 0f, 15f);
		this.itsDeployEnemy(93, new Vector2(650f, -700f), new Vector3(700f, -700f, 50f), 0f, 13f);
		if (10 < SortieManager.RefLongLevel())
		{
			this.itsDeployEnemy(66, base.RandomOnUnitCircle() * UnityEngine.Random.Range(3700f, 4300f), new Vector3(3700f, 4300f, 0f), 0f, 0f);
		}
		if (DateTimeUtil.CheckAprilFool(true))
		{
			this.itsDeployEnemy(3, new Vector2(0f, -390f), new Vector3(0f, 0f, 250f), 0f, 1f);
		}
		if (DateTimeUtil.GetMinute(true) <= 30 && DateTimeUtil.GetHour(true) == 2 && UnityEngine.Random.value < 0.3f)
		{
			this.itsDeployEnemy(87, new Vector2(0f, -360f), new Vector3(0f, 0f, 280f), 0f, 1f);
		}
		yield break;
	}

	public override string GetFieldName()
	{
		return "Turbulent Path";
	}

	private readonly float itsCenterX = -1000f;

	private readonly float itsCenterY = 1000f;

	private readonly float itsPi04 = 0.7853982f;

	private readonly float itsPi16 = 0.19634955f;

	private readonly float itsPi32 = 0.09817477f;
}
