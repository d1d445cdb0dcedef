/*
 * Adds another group of shared sprites to the base provider's set. They are cut in SubAwake from
 * the same texture and cleared in SubDestroy. The static getters return them, or null before
 * SubAwake and after SubDestroy.
 */
using UnityEngine;
public class GameSpriteProvider2 : GameSpriteProvider
{
	private static Sprite[] itsRadarItemSprites;

	private static Sprite itsCatchEffectSprite;

	private static Sprite itsLifeStatusSprite;

	private static Sprite itsLifeBarSprite;

	private static Sprite[] itsWreckButtonSprites;

	private static Sprite itsWarpSprite;

	private static Sprite[] itsEnemyIconSprites;

	private static Sprite itsEnemyIconFrameSprite;

	private static Sprite itsEnemyIconArrowSprite;

	protected override void SubAwake()
	{
		Vector2 _p = new(0.5f, 0.5f);
		Vector4 _v = new(12, 12, 12, 12);
		float _p20 = 20;
		// _p15 is 1.5 pixels per unit, so the 92-pixel radar base spans about 61 units, far larger
		// than the 200-ppu sprites.
		float _p15 = 1.5f;
		float _p200 = 200;
		float _p100 = 100;
		uint _extrude = 0;
		SpriteMeshType _meshType = SpriteMeshType.FullRect;
		Rect _r = new(0, 0, 400, 600);
		itsRadarItemSprites = new Sprite[4];
		// Element 0 is a 92×92 square; the loop adds 28×28 squares at x 914, y 98, 66 and 34.
		itsRadarItemSprites[0] = Sprite.Create(itsBaseTexture, new Rect(818, 34, 92, 92), _p, _p15, _extrude, _meshType);
		_r.x = 914;
		_r.width = _r.height = 28;
		int _radarIndex = 1;
		for (; _radarIndex < 4; ++_radarIndex)
		{
			_r.y = 130 - _radarIndex * 32;
			itsRadarItemSprites[_radarIndex] = Sprite.Create(itsBaseTexture, _r, _p, _p15, _extrude, _meshType);
		}
		itsCatchEffectSprite = Sprite.Create(itsBaseTexture, new Rect(928, 0, 32, 32), _p, _p20, _extrude, _meshType);
		itsLifeStatusSprite = Sprite.Create(itsBaseTexture, new Rect(946, 34, 44, 44), _p, _p200, _extrude, _meshType);
		itsLifeBarSprite = Sprite.Create(itsBaseTexture, new Rect(946, 82, 16, 16), _p, _p200, _extrude, _meshType);
		itsWreckButtonSprites = new Sprite[4];
		_r.x = 996;
		// Four 24×24 buttons at x 996, y 132, 100, 68 and 36.
		_r.width = _r.height = 24;
		int _wreckIndex = 0;
		for (; _wreckIndex < 4; ++_wreckIndex)
		{
			_r.y = 132 - _wreckIndex * 32;
			itsWreckButtonSprites[_wreckIndex] = Sprite.Create(itsBaseTexture, _r, _p, _p200, _extrude, _meshType);
		}
		itsWarpSprite = Sprite.Create(itsBaseTexture, new Rect(820, 400, 200, 200), _p, _p20, _extrude, _meshType);
		// 102 = 6 rows × 17 columns of 60-pixel cells with no gap; index = row·17 + col, so index
		// 20 is row 1, column 3, at x 180, y 904.
		itsEnemyIconSprites = new Sprite[102];
		_r.width = _r.height = 60;
		int _row = 0;
		for (; _row < 6; _row++)
		{
			_r.y = 964 - _row * 60;
			for (int _col = 0; _col < 17; _col++)
			{
				_r.x = _col * 60;
				int _index = _row * 17 + _col;
				itsEnemyIconSprites[_index] = Sprite.Create(itsBaseTexture, _r, _p, _p100, _extrude, _meshType);
			}
		}
		// Same rectangle, ppu and 12-pixel border as the log-frame sprite in the other provider.
		itsEnemyIconFrameSprite = Sprite.Create(itsBaseTexture, new Rect(818, 2, 28, 28), _p, _p200, _extrude, _meshType, _v);
		itsEnemyIconArrowSprite = Sprite.Create(itsBaseTexture, new Rect(966, 82, 16, 16), _p, _p200, _extrude, _meshType);
	}

	protected override void SubDestroy()
	{
		itsRadarItemSprites = null;
		itsCatchEffectSprite = null;
		itsLifeStatusSprite = null;
		itsLifeBarSprite = null;
		itsWreckButtonSprites = null;
		itsWarpSprite = null;
		itsEnemyIconSprites = null;
		itsEnemyIconFrameSprite = null;
		itsEnemyIconArrowSprite = null;
	}

	public static Sprite[] GetRadarItem()
	{
		return itsRadarItemSprites;
	}

	public static Sprite GetCatchEffect()
	{
		return itsCatchEffectSprite;
	}

	public static Sprite GetLifeStatus()
	{
		return itsLifeStatusSprite;
	}

	public static Sprite GetLifeBar()
	{
		return itsLifeBarSprite;
	}

	public static Sprite[] GetWreckButton()
	{
		return itsWreckButtonSprites;
	}

	public static Sprite GetWarp()
	{
		return itsWarpSprite;
	}

	public static Sprite[] GetEnemyIcon()
	{
		return itsEnemyIconSprites;
	}

	public static Sprite GetEnemyIconFrame()
	{
		return itsEnemyIconFrameSprite;
	}

	public static Sprite GetEnemyIconArrow()
	{
		return itsEnemyIconArrowSprite;
	}
}
