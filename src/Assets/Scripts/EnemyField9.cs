/*
 * Lays out the enemies for the field named "Central Fort". EnemyInitialize places a few enemies at
 * once. EnemySequence then deploys rings around the point (0, 2000) batch by batch, from the
 * centre outward, then fixed groups, then extras that depend on level, date, clock and chance.
 * Every placement goes through the inherited itsDeployEnemy. Its Vector3 argument sometimes
 * repeats the spawn point and sometimes holds the ring centre with the radius in z. The static
 * itsEntryTime is shared by all instances and decides whether initialization adds two more
 * enemies.
 */
using C = ConstantData;
using System.Collections;
using UnityEngine;
public class EnemyField9 : EnemyField
{
	/// <summary>
	/// Centre of every ring below; each ring point is an offset from (itsCenterX, itsCenterY).
	/// </summary>
	private readonly float itsCenterX = 0;

	private readonly float itsCenterY = 2000;

	/// <summary>
	/// Angle steps in radians; a ring of n evenly spaced points uses the step 2π/n, e.g. itsPi06
	/// for 12 points and itsPi32 for 64.
	/// </summary>
	private readonly float itsPi03 = Mathf.PI / 3;

	private readonly float itsPi04 = Mathf.PI / 4;

	private readonly float itsPi06 = Mathf.PI / 6;

	private readonly float itsPi08 = Mathf.PI / 8;

	private readonly float itsPi12 = Mathf.PI / 12;

	private readonly float itsPi16 = Mathf.PI / 16;

	private readonly float itsPi24 = Mathf.PI / 24;

	private readonly float itsPi32 = Mathf.PI / 32;

	/// <summary>
	/// Static, so it keeps its value across instances of this class; -1 means no instance has
	/// initialized yet.
	/// </summary>
	private static float itsEntryTime = -1;

	protected override void EnemyInitialize()
	{
		itsDeployEnemy(63, new Vector2(0, 280), new Vector3(0, 280));
		// The first initialization records the time. Later ones add two enemies only once
		// Time.time is more than 3600 seconds past that first record, and the record is never
		// moved forward.
		if (itsEntryTime < 0)
		{
			itsEntryTime = Time.time;
		}
		else if (itsEntryTime + 3600 < Time.time)
		{
			itsDeployEnemy(24, new Vector2(-200, -200), new Vector3(-200, -200));
			itsDeployEnemy(24, new Vector2(200, -200), new Vector3(200, -200));
		}
	}

	/// <summary>
	/// Each yield return null ends a batch, so the sequence has to be resumed (once per frame when
	/// run as a Unity coroutine) until it finishes. Ring points use x = sin(angle)·r and y =
	/// cos(angle)·r, so angle 0 lies straight above the centre and angles grow clockwise.
	/// </summary>
	protected override IEnumerator EnemySequence()
	{
		yield return null;
		itsDeployEnemy(12, new Vector2(itsCenterX, itsCenterY), new Vector3(itsCenterX, itsCenterY), 0, 34);
		yield return null;
		float _radius = default;
		for (int i = 0; i < 15; i++)
		{
			// Radii run 32, 34, … 60. Each enemy starts to the right of the centre, and the
			// Vector3 carries the centre with the radius in z.
			_radius = 32 + i * 2f;
			float _x = itsCenterX + _radius;
			itsDeployEnemy(9, new Vector2(_x, itsCenterY), new Vector3(itsCenterX, itsCenterY, _radius), 180, -32);
		}
		yield return null;
		float _angle1 = default;
		for (int i = 0; i < 64; i++)
		{
			// 64 points at π/32 steps on radius 80; e.g. i = 16 gives angle π/2, which is (80,
			// 2000).
			_angle1 = i * itsPi32;
			float _x = Mathf.Sin(_angle1) * 80 + itsCenterX;
			float _y = Mathf.Cos(_angle1) * 80 + itsCenterY;
			itsDeployEnemy(85, new Vector2(_x, _y), new Vector3(_x, _y), 0, 32);
		}
		yield return null;
		float _angle2 = default;
		for (int i = 0; i < 12; i++)
		{
			_angle2 = i * itsPi06;
			float _x = Mathf.Sin(_angle2) * 135 + itsCenterX;
			float _y = Mathf.Cos(_angle2) * 135 + itsCenterY;
			itsDeployEnemy(10, new Vector2(_x, _y), new Vector3(_x, _y), 0, 31);
		}
		float _angle3 = default;
		for (int i = 0; i < 24; i++)
		{
			// The half-step offset puts the 24 points at 7.5°, 22.5°, … so none lines up with the
			// 30° spokes of the 12-point ring just above.
			_angle3 = (i + 0.5f) * itsPi12;
			float _x = Mathf.Sin(_angle3) * 180 + itsCenterX;
			float _y = Mathf.Cos(_angle3) * 180 + itsCenterY;
			itsDeployEnemy(10, new Vector2(_x, _y), new Vector3(_x, _y), 0, 30);
		}
		yield return null;
		float _angle4 = default;
		for (int i = 0; i < 16; i++)
		{
			// The π/16 offset places the 16 points halfway between multiples of π/8.
			_angle4 = i * itsPi08 + itsPi16;
			float _x = Mathf.Sin(_angle4) * 250 + itsCenterX;
			float _y = Mathf.Cos(_angle4) * 250 + itsCenterY;
			itsDeployEnemy(30, new Vector2(_x, _y), new Vector3(_x, _y), 0, 29);
		}
		yield return null;
		float _angle5 = default;
		for (int i = 0; i < 64; i++)
		{
			_angle5 = i * itsPi32;
			float _x = Mathf.Sin(_angle5) * 320 + itsCenterX;
			float _y = Mathf.Cos(_angle5) * 320 + itsCenterY;
			itsDeployEnemy(19, new Vector2(_x, _y), new Vector3(_x, _y), 0, 27);
		}
		yield return null;
		float _posX = default;
		float _angle6 = default;
		for (int i = 0; i < 6; i++)
		{
			_angle6 = i * itsPi03;
			_posX = Mathf.Sin(_angle6) * 400 + itsCenterX;
			float _y = Mathf.Cos(_angle6) * 400 + itsCenterY;
			// Converts the spoke angle to degrees and subtracts it from 450: i = 0 gives 450, i =
			// 1 (60°) gives 390.
			float _a = 450 - _angle6 * Mathf.Rad2Deg;
			// The Vector3 holds the centre and radius 400 rather than the spawn point.
			itsDeployEnemy(41, new Vector2(_posX, _y), new Vector3(itsCenterX, itsCenterY, 400), _a, -26);
		}
		yield return null;
		float _ringX = default;
		float _angle7 = default;
		for (int i = 0; i < 12; i++)
		{
			// The offsets π/24, π/8 and π/12 put the three 12-point rings at radii 650, 700 and
			// 1000 on spokes 7.5°, 22.5° and 15° past each 30° step, so none coincide.
			_angle7 = i * itsPi06 + itsPi24;
			_ringX = Mathf.Sin(_angle7) * 650 + itsCenterX;
			float _y = Mathf.Cos(_angle7) * 650 + itsCenterY;
			itsDeployEnemy(52, new Vector2(_ringX, _y), new Vector3(_ringX, _y, 50), _angle7, 21);
		}
		yield return null;
		float _angle8 = default;
		for (int i = 0; i < 12; i++)
		{
			_angle8 = i * itsPi06 + itsPi08;
			float _x = Mathf.Sin(_angle8) * 700 + itsCenterX;
			float _y = Mathf.Cos(_angle8) * 700 + itsCenterY;
			itsDeployEnemy(30, new Vector2(_x, _y), new Vector3(_x, _y), 0, 20);
		}
		yield return null;
		float _angle9 = default;
		for (int i = 0; i < 12; i++)
		{
			_angle9 = i * itsPi06 + itsPi12;
			float _x = Mathf.Sin(_angle9) * 1000 + itsCenterX;
			float _y = Mathf.Cos(_angle9) * 1000 + itsCenterY;
			itsDeployEnemy(65, new Vector2(_x, _y), new Vector3(_x, _y), 0, 14);
		}
		yield return null;
		float _angle10 = default;
		float _offsetX = default;
		for (int i = 0; i < 8; i++)
		{
			// Eight points at π/4 steps on a radius-15 circle are copied to eight anchors. The
			// anchors are pairs 100 apart, lying about 1020 below, left of, right of and above the
			// ring centre, which gives 64 enemies.
			_angle10 = i * itsPi04;
			// _offsetX and _p are the small-circle offsets; _posX and _y are reused for each
			// anchor in turn.
			_offsetX = Mathf.Sin(_angle10) * 15;
			float _p = Mathf.Cos(_angle10) * 15;
			_posX = _offsetX - 50;
			float _y = _p + 980;
			itsDeployEnemy(C.EneFalcon, new Vector2(_posX, _y), new Vector3(_posX, _y), 0, 13);
			_posX = _offsetX + 50;
			_y = _p + 980;
			itsDeployEnemy(C.EneFalcon, new Vector2(_posX, _y), new Vector3(_posX, _y), 0, 13);
			_posX = _offsetX - 1020;
			_y = _p + 1950;
			itsDeployEnemy(C.EneFalcon, new Vector2(_posX, _y), new Vector3(_posX, _y), 0, 37);
			_posX = _offsetX - 1020;
			_y = _p + 2050;
			itsDeployEnemy(C.EneFalcon, new Vector2(_posX, _y), new Vector3(_posX, _y), 0, 39);
			_posX = _offsetX - 50;
			_y = _p + 3020;
			itsDeployEnemy(C.EneFalcon, new Vector2(_posX, _y), new Vector3(_posX, _y), 0, 54);
			_posX = _offsetX + 50;
			_y = _p + 3020;
			itsDeployEnemy(C.EneFalcon, new Vector2(_posX, _y), new Vector3(_posX, _y), 0, 54);
			_posX = _offsetX + 1020;
			_y = _p + 1950;
			itsDeployEnemy(C.EneFalcon, new Vector2(_posX, _y), new Vector3(_posX, _y), 0, 37);
			_posX = _offsetX + 1020;
			_y = _p + 2050;
			itsDeployEnemy(C.EneFalcon, new Vector2(_posX, _y), new Vector3(_posX, _y), 0, 39);
		}
		yield return null;
		// Three of these sit 1250 from the centre, above, left and right; the next batch repeats
		// that at 1500. The rest are set at lower y.
		itsDeployEnemy(17, new Vector2(0, 3250), new Vector3(0, 3250, 50), 0, 0);
		itsDeployEnemy(17, new Vector2(-1250, 2000), new Vector3(-1250, 2000, 50));
		itsDeployEnemy(17, new Vector2(1250, 2000), new Vector3(1250, 2000, 50));
		itsDeployEnemy(17, new Vector2(-100, 1000), new Vector3(-200, 950, 50), 0, 0);
		itsDeployEnemy(17, new Vector2(100, 900), new Vector3(200, 850, 50), 0, 0);
		itsDeployEnemy(17, new Vector2(-100, 800), new Vector3(-200, 750, 50), 0, 0);
		yield return null;
		itsDeployEnemy(80, new Vector2(0, 3500), new Vector3(0, 3500, 50));
		itsDeployEnemy(80, new Vector2(-1500, 2000), new Vector3(-1500, 2000, 50));
		itsDeployEnemy(80, new Vector2(1500, 2000), new Vector3(1500, 2000, 50));
		itsDeployEnemy(80, new Vector2(50, 700), new Vector3(200, 650, 50));
		itsDeployEnemy(80, new Vector2(-50, 600), new Vector3(-200, 550, 50));
		itsDeployEnemy(80, new Vector2(50, 500), new Vector3(200, 450, 50));
		yield return null;
		itsDeployEnemy(77, new Vector2(-500, 400), new Vector3(-450, 350), 0, 0);
		itsDeployEnemy(77, new Vector2(500, 400), new Vector3(450, 350), 0, 5);
		itsDeployEnemy(77, new Vector2(-250, 400), new Vector3(-220, 300), 0, 0);
		itsDeployEnemy(77, new Vector2(250, 400), new Vector3(220, 300), 0, 5);
		yield return null;
		itsDeployEnemy(67, new Vector2(-400, 300), new Vector3(-400, 200, 50), 0, 0);
		itsDeployEnemy(67, new Vector2(400, 300), new Vector3(400, 200, 50), 0, 5);
		itsDeployEnemy(67, new Vector2(-200, 350), new Vector3(-200, 220), 0, 0);
		itsDeployEnemy(67, new Vector2(200, 350), new Vector3(200, 220), 0, 5);
		itsDeployEnemy(67, new Vector2(-200, 300), new Vector3(-200, 200), 0, 0);
		itsDeployEnemy(67, new Vector2(200, 300), new Vector3(200, 200), 0, 5);
		yield return null;
		itsDeployEnemy(94, new Vector2(0, 500), new Vector3(0, 750, 300), 0, 0);
		itsDeployEnemy(94, new Vector2(0, 350), new Vector3(0, 400, 200), 0, 0);
		itsDeployEnemy(94, new Vector2(100, 300), new Vector3(50, 10, 50), 0, 0);
		yield return null;
		// The spawn point is RandomOnUnitCircle's result scaled by 10000, and 10000 is also passed
		// in z.
		itsDeployEnemy(C.EneNaijaExcel, RandomOnUnitCircle() * 10000, new Vector3(0, 0, 10000), 0, -10);
		itsDeployEnemy(98, new Vector2(0, -1100), new Vector3(0, -1100), 0, 16);
		itsDeployEnemy(93, new Vector2(-50, -1000), new Vector3(0, -1000, 50), 0, 14);
		// This enemy is added only when RefLongLevel exceeds 10. Its distance is drawn from 3700
		// to 4300, and both bounds go in the Vector3.
		if (SortieManager.RefLongLevel() > 10)
		{
			itsDeployEnemy(C.EneMimic, RandomOnUnitCircle() * Random.Range(3700f, 4300f), new Vector3(3700, 4300, 0), 0, 0);
		}
		if (DateTimeUtil.CheckAprilFool(true))
		{
			itsDeployEnemy(C.EneShipSailing, new Vector2(0, -390), new Vector3(0, 0, 250), 0, 1);
		}
		// All three must hold: minute at most 30, hour equal to 2, and Random.value under 0.3,
		// roughly a 30% chance during that half hour.
		if (DateTimeUtil.GetMinute(true) <= 30 && DateTimeUtil.GetHour(true) == 2 && Random.value < 0.3f)
		{
			itsDeployEnemy(C.EnePigeon, new Vector2(0, -360), new Vector3(0, 0, 280), 0, 1);
		}
	}

	public override string GetFieldName()
	{
		return "Central Fort";
	}
}
