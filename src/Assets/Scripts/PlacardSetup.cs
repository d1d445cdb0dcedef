/*
 * Cuts the placard texture into eight 256x128 sprites on Awake and hands them, with the placard
 * and the player, to PlacardAction. When destroyed, it tells PlacardAction to drop them.
 */
using UnityEngine;

public class PlacardSetup : MonoBehaviour
{
    [SerializeField]
    private Texture2D itsBaseTexture;
	[SerializeField]
    private GameObject itsPlacard;
	[SerializeField]
    private Transform itsPlayer;

    private void Awake()
    {
        Sprite[] theSprites = new Sprite[8];
        Vector2 thePivot = new Vector2(0.5f,0.5f);
        float thePixelsPerUnit = 200.0f;
        uint theMeshPoints = 0;
        SpriteMeshType theSpriteMeshType = SpriteMeshType.FullRect;
        Rect theRect = new Rect(0.0f,0.0f,256.0f,128.0f);
		itsPlacard.SetActive(false);
        for (int theIndex = 0;theIndex < 4;theIndex++){
			// Rows run from top to bottom (y 384 down to 0), with left halves at even indices and
			// right halves at odd ones, e.g. index 3 is the second row's right half.
			theRect.y = 384.0f - theIndex*128.0f;
			theRect.x = 0.0f;
			theSprites[theIndex*2] = Sprite.Create(itsBaseTexture,theRect,thePivot,thePixelsPerUnit,theMeshPoints,theSpriteMeshType);
			theRect.x = 256.0f;
			theSprites[theIndex*2 + 1] = Sprite.Create(itsBaseTexture,theRect,thePivot,thePixelsPerUnit,theMeshPoints,theSpriteMeshType);
		}

		PlacardAction.Setup( theSprites, itsPlacard, itsPlayer );
	}

 	private void OnDestroy()
	{
		PlacardAction.RemoveSprites();
	}
}
