/*
 * Puts sprites from GameSpriteProvider0 onto the entrance-hall UI, finding each child by its name
 * under this object. The component then destroys itself because it is needed only once. If a named
 * child is missing, Find returns null and the following GetComponent call throws.
 */
using UnityEngine;
using UnityEngine.UI;
public class EntranceHallUiSetup : MonoBehaviour {
    private void Awake() {
        Transform root = transform;
        Transform entrySelector = root.Find("EntryGroup").Find("EntrySelector");
        Transform entryInput = entrySelector.Find("EntryInput");
        Sprite[] buttonSprites = GameSpriteProvider0.GetButton();
        root.Find("FenrilixImage").GetComponent<Image>().sprite = GameSpriteProvider0.GetFenrilix();
        root.Find("TitleImage").GetComponent<Image>().sprite = GameSpriteProvider0.GetTitle();
        entrySelector.Find("EntryPointer").GetComponent<Image>().sprite = GameSpriteProvider0.GetSelector();
        entryInput.GetComponent<Image>().sprite = GameSpriteProvider0.GetUiFrame();
        entryInput.Find("InputHelpImage").GetComponent<Image>().sprite = GameSpriteProvider0.GetInputHelp();
        // Each button takes four consecutive sprites from the shared array: quit uses 0–3, help
        // 4–7, audio 12–15 and window size 16–19.
        UiSpriteUtil.SetupButtonS(root.Find("QuitButton"), buttonSprites, 0);
        UiSpriteUtil.SetupButtonS(root.Find("HelpButton"), buttonSprites, 4);
        UiSpriteUtil.SetupButtonS(root.Find("AudioButton"), buttonSprites, 12);
        UiSpriteUtil.SetupButtonS(root.Find("WinSizeButton"), buttonSprites, 16);
        Destroy(this);
    }
}
