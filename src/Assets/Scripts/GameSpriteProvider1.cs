/*
 * Adds a second set of shared sprites, cut from the same base texture in SubAwake and cleared in
 * SubDestroy, each returned by a static getter. Grids are cut by moving one reused Rect. Rows step
 * downward because Sprite.Create measures y from the bottom of the texture.
 */
using UnityEngine;
public class GameSpriteProvider1 : GameSpriteProvider
{
	private static Sprite[] itsMapSprites;

	private static Sprite[] itsMoveSpeedSprites;

	private static Sprite[] itsMediumPromptSprites;

	private static Sprite[] itsWeaklingSprites;

	private static Sprite itsMailPromptSprite;

	private static Sprite itsExpertSprite;

	private static Sprite itsExpertLabelSprite;

	private static Sprite itsWeaklingLabelSprite;

	private static Sprite itsAudioVolumeSprite;

	private static Sprite itsLogFrameSprite;

	protected override void SubAwake()
	{
		Vector2 _p = new(0.5f, 0.5f);
		Vector4 _v = new(12, 12, 12, 12);
		// Pixels per unit: 60 for map cells, 80 for the prompts, 200 for the rest.
		float _p60 = 60;
		float _p80 = 80;
		float _p200 = 200;
		uint _extrude = 0;
		SpriteMeshType _meshType = SpriteMeshType.FullRect;
		// The starting position and size are overwritten before any sprite is created from _r.
		Rect _r = new(0, 0, 400, 600);
		itsMapSprites = new Sprite[72];
		// The map is 6 rows × 12 columns of 60-pixel cells on a 64-pixel pitch; index = row·12 +
		// col, so index 13 is row 1, column 1, at x 66, y 898.
		_r.width = _r.height = 60;
		int _row = 0;
		for (; _row < 6; _row++)
		{
			_r.y = 962 - _row * 64;
			int _col = 0;
			for (; _col < 12; ++_col)
			{
				_r.x = 2 + _col * 64;
				itsMapSprites[_row * 12 + _col] = Sprite.Create(itsBaseTexture, _r, _p, _p60, _extrude, _meshType);
			}
		}
		itsMoveSpeedSprites = new Sprite[3];
		_r.x = 818;
		_r.y = 34;
		// All three share y 34 and height 124; only x and width change, to widths 124, 44 and 14.
		_r.width = _r.height = 124;
		itsMoveSpeedSprites[0] = Sprite.Create(itsBaseTexture, _r, _p, _p200, _extrude, _meshType);
		_r.x = 946;
		_r.width = 44;
		itsMoveSpeedSprites[1] = Sprite.Create(itsBaseTexture, _r, _p, _p200, _extrude, _meshType);
		_r.x = 994;
		_r.width = 14;
		itsMoveSpeedSprites[2] = Sprite.Create(itsBaseTexture, _r, _p, _p200, _extrude, _meshType);
		itsMediumPromptSprites = new Sprite[4];
		// Four 60-pixel prompts along y 962, at x 770, 834, 898 and 962.
		_r.y = 962;
		_r.width = _r.height = 60;
		int _index = 0;
		for (; _index < 4; _index++)
		{
			_r.x = 770 + _index * 64;
			itsMediumPromptSprites[_index] = Sprite.Create(itsBaseTexture, _r, _p, _p80, _extrude, _meshType);
		}
		itsWeaklingSprites = new Sprite[6];
		_r.x = 818;
		_r.y = 484;
		_r.width = 200;
		_r.height = 128;
		// Element 0 is the 200×128 picture. The loop fills elements 1 to 5 with 160×32 strips at y
		// 616, 648, 680, 712 and 744.
		itsWeaklingSprites[0] = Sprite.Create(itsBaseTexture, _r, _p, _p200, _extrude, _meshType);
		_r.x = 838;
		_r.width = 160;
		_r.height = 32;
		_row = 1;
		for (; _row < 6; _row++)
		{
			_r.y = 584 + _row * 32;
			itsWeaklingSprites[_row] = Sprite.Create(itsBaseTexture, _r, _p, _p200, _extrude, _meshType);
		}
		itsMailPromptSprite = Sprite.Create(itsBaseTexture, new Rect(962, 898, 60, 60), _p, _p80, _extrude, _meshType);
		itsExpertSprite = Sprite.Create(itsBaseTexture, new Rect(818, 352, 200, 128), _p, _p200, _extrude, _meshType);
		itsExpertLabelSprite = Sprite.Create(itsBaseTexture, new Rect(818, 776, 100, 32), _p, _p200, _extrude, _meshType);
		itsWeaklingLabelSprite = Sprite.Create(itsBaseTexture, new Rect(922, 776, 100, 32), _p, _p200, _extrude, _meshType);
		itsAudioVolumeSprite = Sprite.Create(itsBaseTexture, new Rect(818, 162, 188, 188), _p, _p200, _extrude, _meshType);
		// The 12-pixel border makes this sprite sliceable.
		itsLogFrameSprite = Sprite.Create(itsBaseTexture, new Rect(818, 2, 28, 28), _p, _p200, _extrude, _meshType, _v);
	}

	/// <summary>
	/// Runs from the base OnDestroy and clears every static set in SubAwake.
	/// </summary>
	protected override void SubDestroy()
	{
		itsMapSprites = null;
		itsMoveSpeedSprites = null;
		itsMediumPromptSprites = null;
		itsWeaklingSprites = null;
		itsMailPromptSprite = null;
		itsExpertSprite = null;
		itsExpertLabelSprite = null;
		itsWeaklingLabelSprite = null;
		itsAudioVolumeSprite = null;
		itsLogFrameSprite = null;
	}

	public static Sprite[] GetMap()
	{
		return itsMapSprites;
	}

	public static Sprite[] GetMoveSpeed()
	{
		return itsMoveSpeedSprites;
	}

	public static Sprite[] GetMediumPrompt()
	{
		return itsMediumPromptSprites;
	}

	public static Sprite[] GetWeakling()
	{
		return itsWeaklingSprites;
	}

	public static Sprite GetMailPrompt()
	{
		return itsMailPromptSprite;
	}

	public static Sprite GetExpert()
	{
		return itsExpertSprite;
	}

	public static Sprite GetExpertLabel()
	{
		return itsExpertLabelSprite;
	}

	public static Sprite GetWeaklingLabel()
	{
		return itsWeaklingLabelSprite;
	}

	public static Sprite GetAudioVolume()
	{
		return itsAudioVolumeSprite;
	}

	public static Sprite GetLogFrame()
	{
		return itsLogFrameSprite;
	}
}
