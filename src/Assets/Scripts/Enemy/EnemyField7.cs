using UnityEngine;
using System.Collections;

public class EnemyField7 : EnemyField
{
	protected override void EnemyInitialize()
	{
		this.itsDeployEnemy(63, new Vector2(200f, 200f), new Vector3(200f, 200f, 0f), 0f, 0f);
	}

	protected override IEnumerator EnemySequence()
	{
		yield return null;
		this.itsDeployEnemy(35, new Vector2(this.itsCenterX, this.itsCenterY), new Vector3(this.itsCenterX, this.itsCenterY, 0f), 0f, 16f);
		yield return null;
		for (int i = 0; i < 32; i++)
		{
			float num = (float)i * this.itsPi16;
			float num2 = Mathf.Sin(num) * 160f + this.itsCenterX;
			float num3 = Mathf.Cos(num) * 160f + this.itsCenterY;
			this.itsDeployEnemy(19, new Vector2(num2, num3), new Vector3(num2, num3, 0f), 0f, 13f);
			num = (float)i * this.itsPi16 + this.itsPi32;
			num2 = Mathf.Sin(num) * 185f + this.itsCenterX;
			num3 = Mathf.Cos(num) * 185f + this.itsCenterY;
			this.itsDeployEnemy(19, new Vector2(num2, num3), new Vector3(num2, num3, 0f), 0f, 12f);
		}
		yield return null;
		for (int j = 0; j < 8; j++)
		{
			float num4 = (float)j * this.itsPi04;
			float num2 = Mathf.Sin(num4) * 270f + this.itsCenterX;
			float num3 = Mathf.Cos(num4) * 270f + this.itsCenterY;
			float num5 = 450f - num4 * 57.29578f;
			this.itsDeployEnemy(32, new Vector2(num2, num3), new Vector3(this.itsCenterX, this.itsCenterY, 270f), num5, -1f);
		}
		yield return null;
		this.itsDeployEnemy(47, new Vector2(800f, 1400f), new Vector3(800f, 1350f, 50f), 0f, 0f);
		this.itsDeployEnemy(47, new Vector2(1400f, 800f), new Vector3(1350f, 800f, 50f), 0f, 0f);
		this.itsDeployEnemy(47, new Vector2(580f, 560f), new Vector3(650f, 350f, 100f), 0f, 0f);
		this.itsDeployEnemy(47, new Vector2(520f, 540f), new Vector3(350f, 650f, 100f), 0f, 0f);
		this.itsDeployEnemy(47, new Vector2(490f, 490f), new Vector3(425f, 425f, 50f), 0f, 0f);
		yield return null;
		this.itsDeployEnemy(89, new Vector2(100f, 394f), new Vector3(50f, 330f, 50f), 0f, 0f);
		this.itsDeployEnemy(89, new Vector2(150f, 392f), new Vector3(75f, 340f, 50f), 0f, 0f);
		this.itsDeployEnemy(89, new Vector2(200f, 390f), new Vector3(100f, 350f, 50f), 0f, 0f);
		yield return null;
		this.itsDeployEnemy(67, new Vector2(300f, 200f), new Vector3(100f, 0f, 100f), 0f, 0f);
		this.itsDeployEnemy(67, new Vector2(335f, 235f), new Vector3(125f, 0f, 100f), 0f, -1.5f);
		this.itsDeployEnemy(67, new Vector2(370f, 270f), new Vector3(150f, 0f, 100f), 0f, -3f);
		this.itsDeployEnemy(67, new Vector2(405f, 305f), new Vector3(175f, 0f, 100f), 0f, -4.5f);
		yield return null;
		this.itsDeployEnemy(94, new Vector2(550f, 200f), new Vector3(400f, 400f, 100f), 0f, 0f);
		this.itsDeployEnemy(94, new Vector2(60f, 300f), new Vector3(150f, 150f, 100f), 0f, 0f);
		yield return null;
		this.itsDeployEnemy(99, base.RandomOnUnitCircle() * 10000f, new Vector3(0f, 0f, 10000f), 0f, -10f);
		this.itsDeployEnemy(98, new Vector2(-770f, -770f), new Vector3(-770f, -770f, 0f), 0f, 15f);
		this.itsDeployEnemy(93, new Vector2(-650f, -700f), new Vector3(-700f, -700f, 50f), 0f, 13f);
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
		return "Obstinate Troop";
	}

	private readonly float itsCenterX = 800f;

	private readonly float itsCenterY = 800f;

	private readonly float itsPi04 = 0.7853982f;

	private readonly float itsPi16 = 0.19634955f;

	private readonly float itsPi32 = 0.09817477f;
}
