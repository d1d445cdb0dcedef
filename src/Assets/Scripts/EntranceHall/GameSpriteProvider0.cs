/*
 * Cuts one Inspector-assigned texture into the sprites that the help, guide, setting and
 * initial-help components read in their own Awake, and exposes them through static getters.
 * Because Awake fills the static fields, those components only get sprites if this Awake has run
 * first; after OnDestroy clears the fields, every getter returns null. All sprites share a centred
 * pivot, 200 pixels per unit, no extrusion and full-rect meshes. Rects are texture pixels measured
 * from the bottom-left corner.
 */
using UnityEngine;

public class GameSpriteProvider0 : MonoBehaviour
{
	[SerializeField]
	Texture2D	itsBaseTexture;

    static Sprite	[] itsButtonSprites;
    static Sprite	[] itsTabFrameSprites;
	static Sprite	[] itsSliderSprites;
	static Sprite	[] itsToggleSprites;
    static Sprite	   itsUiFrameSprite;
    static Sprite		itsCenterGuideSprite;
    static Sprite		itsLeftGuideSprite;
    static Sprite		itsRightGuideSprite;
    static Sprite		itsGuideNoteSprite;
    static Sprite		itsInputHelpSprite;
    static Sprite		itsInitialHelpSprite;
    static Sprite		itsWinSizeLabelSprite;
    static Sprite		itsAudioLabelSprite;
    static Sprite		itsAudioNoteSprite;
	static Sprite		itsSelectorSprite;
    static Sprite		itsTitleSprite;
    static Sprite		itsByeSprite;
    static Sprite		itsFenrilixSprite;
    static Sprite		itsPlaneSprite;

    void Awake()
	{
		var itsPivot = new Vector2 (0.5f, 0.5f);
		var itsBorder = new Vector4 (12, 12, 12, 12);
		// At 200 pixels per unit, a 60-pixel button cell is 0.3 world units across.
		float itsPpu = 200.0f;
		uint itsExtrude  =   0;
		SpriteMeshType itsMeshType = SpriteMeshType.FullRect;
		// Reused for the button grid and then, with its size changed, for the tab frames.
		Rect itsRect = new Rect (1, 1, 60, 60);

		// The loops below fill indices 0 to 23 (six columns of four), so slots 24 to 35 stay null.
		itsButtonSprites = new Sprite[36];
		for (int x = 0; x < 6; x++) {
			itsRect.x = 642 + x * 64;
			for (int y = 0; y < 4; y++) {
				// Cells are 60 pixels wide on a 64-pixel stride, leaving a 4-pixel gap, and row 0
				// is the highest. The index is column * 4 + row, so column 5, row 0 gives index 20
				// at rect (962, 194).
				itsRect.y = 194 - y * 64;
				itsButtonSprites [x * 4 + y]
					= Sprite.Create (itsBaseTexture, itsRect, itsPivot, itsPpu, itsExtrude, itsMeshType);
			}
		}

		itsWinSizeLabelSprite = Sprite.Create (itsBaseTexture,	new Rect ( 2,  72, 220, 28), itsPivot, itsPpu, itsExtrude, itsMeshType);
		itsAudioLabelSprite   = Sprite.Create (itsBaseTexture,	new Rect (226,  72,  60, 28), itsPivot, itsPpu, itsExtrude, itsMeshType);
		itsAudioNoteSprite    = Sprite.Create (itsBaseTexture,	new Rect (706, 258, 316, 60), itsPivot, itsPpu, itsExtrude, itsMeshType);
		itsSelectorSprite     = Sprite.Create (itsBaseTexture,	new Rect (642, 258,  60, 60), itsPivot, itsPpu, itsExtrude, itsMeshType);

		itsTabFrameSprites = new Sprite[5];
		// Only width, height and y change here; x is rewritten in the loop, giving 34, 66, 98, 130
		// and 162.
		itsRect.width = 28;
		itsRect.height = 28;
		itsRect.y = 42;
		for (int x = 0; x < 5; x++) {
			itsRect.x = 34 + x * 32;
			itsTabFrameSprites[x]
				= Sprite.Create (itsBaseTexture, itsRect, itsPivot, itsPpu, itsExtrude, itsMeshType, itsBorder);
		}

		itsSliderSprites = new Sprite[3];
		itsSliderSprites[0] = Sprite.Create (itsBaseTexture, new Rect ( 34,   2, 36, 36), itsPivot, itsPpu, itsExtrude, itsMeshType, itsBorder);
		// Slots 0 and 1 hold the same Sprite object, so whatever reads either slot gets one
		// bordered image. Slot 2 has no border.
		itsSliderSprites[1] = itsSliderSprites[0];
		itsSliderSprites[2] = Sprite.Create (itsBaseTexture, new Rect ( 76,   4, 32, 32), itsPivot, itsPpu, itsExtrude, itsMeshType    );

		itsToggleSprites = new Sprite[2];
		itsToggleSprites[0] = Sprite.Create (itsBaseTexture, new Rect (116,   4, 32, 32), itsPivot, itsPpu, itsExtrude, itsMeshType    );
		itsToggleSprites[1] = Sprite.Create (itsBaseTexture, new Rect (164,  12, 16, 16), itsPivot, itsPpu, itsExtrude, itsMeshType    );
		// A 28-pixel square with a 12-pixel border on each side leaves a 4-pixel centre to
		// stretch.
		itsUiFrameSprite    = Sprite.Create (itsBaseTexture, new Rect (  2,  42, 28, 28), itsPivot, itsPpu, itsExtrude, itsMeshType, itsBorder);

		// These four carry the border, so a sliced Image can stretch them while keeping 12-pixel
		// edges. The help, title and other sprites that follow have no slice border.
		itsCenterGuideSprite  = Sprite.Create (itsBaseTexture, new Rect (  2, 246, 636,  76), itsPivot, itsPpu, itsExtrude, itsMeshType, itsBorder);
		itsLeftGuideSprite    = Sprite.Create (itsBaseTexture, new Rect (  2, 106, 596,  96), itsPivot, itsPpu, itsExtrude, itsMeshType, itsBorder);
		itsRightGuideSprite   = Sprite.Create (itsBaseTexture, new Rect (362,   2, 276,  96), itsPivot, itsPpu, itsExtrude, itsMeshType, itsBorder);
		itsGuideNoteSprite    = Sprite.Create (itsBaseTexture, new Rect (  2, 206, 380,  36), itsPivot, itsPpu, itsExtrude, itsMeshType, itsBorder);
		itsInputHelpSprite    = Sprite.Create (itsBaseTexture, new Rect (  2, 326, 636, 220), itsPivot, itsPpu, itsExtrude, itsMeshType    );
		itsInitialHelpSprite  = Sprite.Create (itsBaseTexture, new Rect (  2, 550, 636, 220), itsPivot, itsPpu, itsExtrude, itsMeshType    );
        itsTitleSprite        = Sprite.Create(itsBaseTexture,	new Rect (  2, 826,1020, 196), itsPivot, itsPpu, itsExtrude, itsMeshType    );
        itsByeSprite          = Sprite.Create (itsBaseTexture,	new Rect (194,   2, 124,  60), itsPivot, itsPpu, itsExtrude, itsMeshType    );
        itsFenrilixSprite   = Sprite.Create (itsBaseTexture, new Rect (542, 206,  96,  16), itsPivot, itsPpu, itsExtrude, itsMeshType	   );
        itsPlaneSprite        = Sprite.Create (itsBaseTexture, new Rect (  2,   2,  28,  28), itsPivot, itsPpu, itsExtrude, itsMeshType, itsBorder);
    }

    void OnDestroy()
	{
		itsButtonSprites      = null;
		itsTabFrameSprites    = null;
		itsSliderSprites      = null;
		itsToggleSprites      = null;
		itsUiFrameSprite      = null;
		itsCenterGuideSprite  = null;
		itsLeftGuideSprite    = null;
		itsRightGuideSprite   = null;
		itsGuideNoteSprite    = null;
		itsInputHelpSprite    = null;
		itsInitialHelpSprite  = null;
		itsWinSizeLabelSprite = null;
		itsAudioLabelSprite   = null;
		itsAudioNoteSprite    = null;
		itsSelectorSprite     = null;
        itsTitleSprite        = null;
        itsByeSprite          = null;
        itsFenrilixSprite   = null;
        itsPlaneSprite        = null;
    }

	/// <summary>
	/// The array getters return the stored arrays themselves, so a caller that writes into one
	/// changes what every later caller sees.
	/// </summary>
	public static Sprite [] GetButton     () { return itsButtonSprites     ; }
    public static Sprite [] GetTabFrame   () { return itsTabFrameSprites   ; }
    public static Sprite [] GetSlider     () { return itsSliderSprites     ; }
    public static Sprite [] GetToggle     () { return itsToggleSprites     ; }
    public static Sprite  GetUiFrame      () { return itsUiFrameSprite     ; }
    public static Sprite  GetCenterGuide  () { return itsCenterGuideSprite ; }
    public static Sprite  GetLeftGuide    () { return itsLeftGuideSprite   ; } 
    public static Sprite  GetRightGuide   () { return itsRightGuideSprite  ; } 
    public static Sprite  GetGuideNote    () { return itsGuideNoteSprite   ; } 
    public static Sprite  GetInputHelp    () { return itsInputHelpSprite   ; } 
    public static Sprite  GetInitialHelp  () { return itsInitialHelpSprite ; } 
    public static Sprite  GetWinSizeLabel () { return itsWinSizeLabelSprite; } 
    public static Sprite  GetAudioLabel   () { return itsAudioLabelSprite  ; } 
    public static Sprite  GetAudioNote    () { return itsAudioNoteSprite   ; }
	public static Sprite  GetSelector     () { return itsSelectorSprite    ; } 
    public static Sprite  GetTitle        () { return itsTitleSprite       ; } 
    public static Sprite  GetBye          () { return itsByeSprite         ; } 
    public static Sprite  GetFenrilix   () { return itsFenrilixSprite  ; } 
	public static Sprite  GetPlane        () { return itsPlaneSprite       ; }
}
