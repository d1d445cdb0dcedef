/*
 * Static helpers that skin buttons, sliders and toggles from sprite arrays, finding parts by fixed
 * child names.
 */
using UnityEngine;
using UnityEngine.UI;
public class UiSpriteUtil {
    /// <summary>
    /// Sprite n is used for both normal and selected, n+1 for highlighted, n+2 for pressed and n+3
    /// for disabled. With an offset of 4, indices 4–7 are read, so the array needs at least
    /// offset+4 entries.
    /// </summary>
    public static void SetupButtonS(Transform theButton, Sprite[] theSprites, int theOffset = 0) {
        theButton.GetComponent<Image>().sprite = theSprites[theOffset];
        SpriteState spriteState = new SpriteState();
        spriteState.selectedSprite = theSprites[theOffset];
        spriteState.highlightedSprite = theSprites[theOffset + 1];
        spriteState.pressedSprite = theSprites[theOffset + 2];
        spriteState.disabledSprite = theSprites[theOffset + 3];
        theButton.GetComponent<Button>().spriteState = spriteState;
    }
    /// <summary>
    /// Expects at least three sprites, in the order background, fill, handle.
    /// </summary>
    public static void SetupSliderT(Transform theSlider, Sprite[] theSprites) {
        theSlider.Find("Background").GetComponent<Image>().sprite = theSprites[0];
        theSlider.Find("Fill Area").Find("Fill").GetComponent<Image>().sprite = theSprites[1];
        theSlider.Find("Handle Slide Area").Find("Handle").GetComponent<Image>().sprite = theSprites[2];
    }
    public static void SetupTogglesT(Transform theGroup, Sprite[] theSprites) {
        // The true argument includes inactive toggles, so hidden ones are skinned too. Each toggle
        // needs a Background child with a Checkmark child.
        Toggle[] toggles = theGroup.GetComponentsInChildren<Toggle>(true);
        foreach (Toggle toggle in toggles) {
            SetupToggleT(toggle.transform, theSprites);
        }
    }
    public static void SetupToggleT(Transform theToggle, Sprite[] theSprites) {
        Transform background = theToggle.Find("Background");
        background.GetComponent<Image>().sprite = theSprites[0];
        background.Find("Checkmark").GetComponent<Image>().sprite = theSprites[1];
    }
}
