/*
 * Runs a paged help panel. Awake finds the HelpPanel child, skins its frame and buttons with
 * shared sprites, and registers PageMove with the UiTabButton on the same object. The page images
 * are cut from a separate Inspector texture only on the first OpenHelp, so a page chosen earlier
 * is kept and shown once they exist. OpenHelp stores a callback and shows the panel; CloseHelp
 * hides it and runs that callback, so CloseHelp must come after an OpenHelp.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpManager : MonoBehaviour
{
	[SerializeField]
	Texture2D	itsAlphaTexture;

	[SerializeField]
	UiButtonSwitcher	itsCloseButton;

	GameObject   itsPanel;
	Image		 itsContent;
	Sprite [] itsHelpContents;
	
	int		itsCurrentPage;

	System.Action itsCloseSignal;

	void Awake()
	{
		var itsRoot = transform;
		var itsTabs = itsRoot.Find ("HelpPanel");
		var itsTex = GameSpriteProvider0.GetTabFrame();

		itsPanel = itsTabs.gameObject;
		itsTabs.GetComponent<Image>().sprite = GameSpriteProvider0.GetPlane();
		itsTabs.Find ("HelpFrame").GetComponent<Image>().sprite = GameSpriteProvider0.GetUiFrame();
		UiSpriteUtil.SetupButtonS (itsTabs.Find ("PageButton1"), itsTex, 0);
		UiSpriteUtil.SetupButtonS (itsTabs.Find ("PageButton2"), itsTex, 0);
		UiSpriteUtil.SetupButtonS (itsTabs.Find ("PageButton3"), itsTex, 0);
		UiSpriteUtil.SetupButtonS (itsTabs.Find ("PageButton4"), itsTex, 0);
		UiSpriteUtil.SetupButtonS (itsTabs.Find ("PageButton5"), itsTex, 0);
		UiSpriteUtil.SetupButtonS (itsTabs.Find ("PageButton6"), itsTex, 0);
		UiSpriteUtil.SetupButtonS (itsTabs.Find ("PageButton7"), itsTex, 0);
		// Page buttons use tab-frame sprite 0, and the close button uses button sprite 20 from the
		// provider's grid.
		UiSpriteUtil.SetupButtonS (itsTabs.Find ("CloseButton"), GameSpriteProvider0.GetButton(), 20);

		itsContent = itsTabs.Find ("HelpContent").GetComponent<Image>();

		GetComponent<UiTabButton> ().SetDelegate (PageMove);
	}
	
	void PageMove (int thePage)
	{
		itsCurrentPage = thePage;
		// Before MakeSprites has run there is nothing to show, so only the page number is kept.
		// Once the sprites exist, thePage must be 0 to 8.
		if (itsHelpContents != null) {
			itsContent.sprite = itsHelpContents [thePage];
		}
		AudioClipPlayer0.PlayPage ();
	}

	void MakeSprites()
	{
		var itsPivot = new Vector2 (0.5f, 0.5f);
		float itsPagePpu = 100.0f;
		float itsLabelPpu = 200.0f;
		uint itsExtrude  =   0;
		SpriteMeshType itsMeshType = SpriteMeshType.FullRect;

		itsHelpContents = new Sprite[3 * 3];

		Texture2D itsTexture = AlphaTextureUtil.MakeWhiteTexture (itsAlphaTexture);
		// The source texture is not needed again, since OpenHelp calls MakeSprites only while
		// itsHelpContents is null.
		itsAlphaTexture = null;
		var itsRect = new Rect (2, 2, 676, 486);
		for (int y = 0; y < 3; y++) {
			// Pages are 676 by 486 on a 680 by 490 stride, and the index is row * 3 + column with
			// row 0 lowest. For example, page 4 is row 1, column 1, at rect (682, 558).
			itsRect.y = 68 + y * 490;

			for (int x = 0; x < 3; x++) {
				itsRect.x = 2 + x * 680;

				itsHelpContents [y * 3 + x] = Sprite.Create (itsTexture, itsRect, itsPivot, itsPagePpu, itsExtrude, itsMeshType);
			}
		}
		itsContent.sprite = itsHelpContents [itsCurrentPage];

		var itsTabs = transform.Find ("HelpPanel");
		// The seven tab labels come from the strip below the pages, 116 by 56 each on a 120-pixel
		// stride. At 200 pixels per unit they show at half the pages' scale.
		itsRect = new Rect (2, 2, 116, 56);
		itsTabs.Find ("PageLabel1").GetComponent<Image>().sprite = Sprite.Create (itsTexture, itsRect, itsPivot, itsLabelPpu, itsExtrude, itsMeshType);
		itsRect = new Rect (122, 2, 116, 56);
		itsTabs.Find ("PageLabel2").GetComponent<Image>().sprite = Sprite.Create (itsTexture, itsRect, itsPivot, itsLabelPpu, itsExtrude, itsMeshType);
		itsRect = new Rect (242, 2, 116, 56);
		itsTabs.Find ("PageLabel3").GetComponent<Image>().sprite = Sprite.Create (itsTexture, itsRect, itsPivot, itsLabelPpu, itsExtrude, itsMeshType);
		itsRect = new Rect (362, 2, 116, 56);
		itsTabs.Find ("PageLabel4").GetComponent<Image>().sprite = Sprite.Create (itsTexture, itsRect, itsPivot, itsLabelPpu, itsExtrude, itsMeshType);
		itsRect = new Rect (482, 2, 116, 56);
		itsTabs.Find ("PageLabel5").GetComponent<Image>().sprite = Sprite.Create (itsTexture, itsRect, itsPivot, itsLabelPpu, itsExtrude, itsMeshType);
		itsRect = new Rect (602, 2, 116, 56);
		itsTabs.Find ("PageLabel6").GetComponent<Image>().sprite = Sprite.Create (itsTexture, itsRect, itsPivot, itsLabelPpu, itsExtrude, itsMeshType);
		itsRect = new Rect (722, 2, 116, 56);
		itsTabs.Find ("PageLabel7").GetComponent<Image>().sprite = Sprite.Create (itsTexture, itsRect, itsPivot, itsLabelPpu, itsExtrude, itsMeshType);
	}

	public void OpenHelp (System.Action theCloseSignal)
	{
		itsCloseSignal = theCloseSignal;
		if (itsHelpContents == null) {
			MakeSprites ();
		}
		itsPanel.SetActive (true);
		itsCloseButton.SetInteractable (true);
	}
	
	public void CloseHelp ()
	{
		itsCloseButton.SetInteractable (false);
		itsPanel.SetActive (false);
		itsCloseSignal();
	}
}
