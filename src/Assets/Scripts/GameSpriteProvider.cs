/*
 * Cuts sprites out of one serialized texture on Awake and keeps them in static fields, so static
 * getters can hand them to any code. Subclasses add their own sprites through SubAwake and
 * SubDestroy, which run after the base work. Getters return null before Awake and after OnDestroy.
 * A second provider's Awake replaces the shared sprites.
 */
using UnityEngine;
public class GameSpriteProvider : MonoBehaviour
{
	[SerializeField]
	protected Texture2D itsBaseTexture;

	private static Sprite[] itsConsoleSprites;

	private static Sprite itsMenuPointerSprite;

	private static Sprite itsPlaneSprite;

	private void Awake()
	{
		Vector2 _p = new(0.5f, 0.5f);
		Vector4 _v = new(12, 12, 12, 12);
		float _pixelsPerUnit = 200;
		uint _extrude = 0;
		SpriteMeshType _meshType = SpriteMeshType.FullRect;
		// Two 400×600 console frames side by side, at x 0 and then at x 400.
		Rect _r = new(0, 0, 400, 600);
		itsConsoleSprites = new Sprite[2];
		itsConsoleSprites[0] = Sprite.Create(itsBaseTexture, _r, _p, _pixelsPerUnit, _extrude, _meshType);
		_r.x = 400;
		itsConsoleSprites[1] = Sprite.Create(itsBaseTexture, _r, _p, _pixelsPerUnit, _extrude, _meshType);
		itsMenuPointerSprite = Sprite.Create(itsBaseTexture, new Rect(850, 2, 28, 28), _p, _pixelsPerUnit, _extrude, _meshType);
		// The 12-pixel border on every side lets the plane sprite stretch as a nine-slice.
		itsPlaneSprite = Sprite.Create(itsBaseTexture, new Rect(994, 2, 28, 28), _p, _pixelsPerUnit, _extrude, _meshType, _v);
		SubAwake();
	}

	protected virtual void SubAwake()
	{
	}

	private void OnDestroy()
	{
		itsConsoleSprites = null;
		itsMenuPointerSprite = null;
		itsPlaneSprite = null;
		SubDestroy();
	}

	protected virtual void SubDestroy()
	{
	}

	public static Sprite[] GetConsole()
	{
		return itsConsoleSprites;
	}

	public static Sprite GetMenuPointer()
	{
		return itsMenuPointerSprite;
	}

	public static Sprite GetPlane()
	{
		return itsPlaneSprite;
	}
}
