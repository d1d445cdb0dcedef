/*
 * Builds this object's sprite once on Awake from the texture AlphaTextureUtil.MakeWhiteTexture
 * returns: a 96-pixel square at 32 pixels per unit (3 units), pivoted at bottom centre. The
 * component then removes itself.
 */
using UnityEngine;

public class WarehouseSetup : MonoBehaviour
{
    [SerializeField]
    private Texture2D itsAlphaTexture;

    private void Awake()
    {
        Rect theRect = new Rect(0.0f,0.0f,96.0f,96.0f);
        Vector2 thePivot = new Vector2(0.5f,0.0f);
        float thePixelsPerUnit = 32.0f;
        uint theMeshPoints = 0;
        SpriteMeshType theSpriteMeshType = SpriteMeshType.FullRect;

        Texture2D theTexture = AlphaTextureUtil.MakeWhiteTexture(itsAlphaTexture);
        itsAlphaTexture = null;

        GetComponent<SpriteRenderer>().sprite = Sprite.Create(theTexture,theRect,thePivot,thePixelsPerUnit,theMeshPoints,theSpriteMeshType);
        Destroy(this);
    }
}
