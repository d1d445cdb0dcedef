/*
 * Turns the serialized alpha texture into a white base texture and cuts six sprites from it.
 * Static getters expose them so any script can reach them without a reference. The getters return
 * null until this Awake runs and again after OnDestroy.
 */
using UnityEngine;

public class ArmamentSpritesProvider : MonoBehaviour
{
    [SerializeField] private Texture2D itsAlphaTexture;

    private static Texture2D itsBaseTexture;
    private static Sprite itsStabilizerSprite;
    private static Sprite itsFirmgroundSprite;
    private static Sprite itsFenderSprite;
    private static Sprite itsAnchorSprite;
    private static Sprite itsBirdlimeSprite;
    private static Sprite itsDarkfieldSprite;

    private void Awake()
    { 
        itsBaseTexture = AlphaTextureUtil.MakeWhiteTexture(itsAlphaTexture);
        // Dropped after conversion; the sprites are cut from itsBaseTexture instead.
        itsAlphaTexture = null;

        float thePpu = 6.4f;
        float thePpu_B = 2f;

        // Four 64-pixel tiles fill the 128 by 128 bottom-left block; at 6.4 pixels per unit each
        // is 10 units wide.
        itsStabilizerSprite = Sprite.Create(itsBaseTexture, new Rect(0, 64, 64, 64), new Vector2(0.5f, 0.5f), thePpu, 0,SpriteMeshType.FullRect);
        itsFirmgroundSprite = Sprite.Create(itsBaseTexture, new Rect(64, 64, 64, 64), new Vector2(0.5f, 0.5f), thePpu, 0,SpriteMeshType.FullRect);
        itsFenderSprite = Sprite.Create(itsBaseTexture, new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f), thePpu, 0, SpriteMeshType.FullRect);
        itsAnchorSprite = Sprite.Create(itsBaseTexture, new Rect(64, 0, 64, 64), new Vector2(0.5f, 0.5f), thePpu, 0, SpriteMeshType.FullRect);
        // Two 128-pixel tiles: the one at x 128 is 20 units wide at 6.4 pixels per unit. The one
        // above the small tiles uses 2 pixels per unit, making it 64 units wide.
        itsBirdlimeSprite = Sprite.Create(itsBaseTexture, new Rect(128, 0, 128, 128), new Vector2(0.5f, 0.5f), thePpu, 0, SpriteMeshType.FullRect);
        itsDarkfieldSprite = Sprite.Create(itsBaseTexture, new Rect(0, 128, 128, 128), new Vector2(0.5f, 0.5f), thePpu_B, 0, SpriteMeshType.FullRect);
    }

    private void OnDestroy()
    {
        itsStabilizerSprite = null;
        itsFirmgroundSprite = null;
        itsFenderSprite = null;
        itsAnchorSprite = null;
        itsBirdlimeSprite = null;
        itsDarkfieldSprite = null;
    }

    public static Sprite GetStabilizer()
    {
        return itsStabilizerSprite;
    }

    public static Sprite GetFirmground()
    {
        return itsFirmgroundSprite;
    }

    public static Sprite GetFender()
    {
        return itsFenderSprite;
    }
    public static Sprite GetAnchor()
    {
        return itsAnchorSprite;
    }

    public static Sprite GetBirdlime()
    {
        return itsBirdlimeSprite;
    }

    public static Sprite GetDarkfield()
    {
        return itsDarkfieldSprite;
    }
}
