/*
 * Opens and closes one of two setting sub-panels inside a shared SettingPanel: type 0 is the audio
 * volume panel and type 1 the window-size panel. Awake skins every part with GameSpriteProvider0
 * sprites and finds the two setting components on this object. OpenSetting shows the panel and
 * enables its controls and close button. CloseSetting undoes that for the stored type and then
 * runs the callback given to SetDelegate.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingManager : MonoBehaviour
{
	[SerializeField]
	UiButtonSwitcher [] itsCloseButton = new UiButtonSwitcher [2];

	GameObject		itsPanel;
	GameObject []	itsSubPanel        = new GameObject[2];

	AudioVolumeSettingSd	itsAudioVolumeSetting;
	ScreenSizeSelectorTg	itsWinSizeSelector;

	/// <summary>
	/// -1 means no sub-panel is open; any other value is used as an index into itsSubPanel and
	/// itsCloseButton.
	/// </summary>
	int		itsSettingType = -1;
	
	System.Action itsSettingCloseSignal;

    void Awake ()
    {
        var itsButton    = GameSpriteProvider0.GetButton   ();
        var itsUiFrame   = GameSpriteProvider0.GetUiFrame  ();

        var itsRoot      = transform;
        var itsSettings  = itsRoot.Find ("SettingPanel");
        var itsAudioUi   = itsSettings.Find ("AudioSetting");
        var itsAudioInfo = itsAudioUi.Find ("AudioInfo");
        var itsWinSizeUi = itsSettings.Find ("WinSizeSetting");
        
        itsPanel          = itsSettings .gameObject;
        itsSubPanel[0]    = itsAudioUi  .gameObject;
        itsSubPanel[1]    = itsWinSizeUi.gameObject;

        itsSettings .GetComponent<Image>().sprite = GameSpriteProvider0.GetPlane      ();
        itsAudioUi .GetComponent<Image>().sprite = itsUiFrame;
        itsAudioUi.Find ("AudioLabel").GetComponent<Image>().sprite = GameSpriteProvider0.GetAudioLabel();
        UiSpriteUtil.SetupSliderT (itsAudioUi.Find("AudioVolumeSlider"), GameSpriteProvider0.GetSlider());
		UiSpriteUtil.SetupButtonS (itsAudioUi.Find("CloseButtonA"), itsButton, 20);
        itsAudioInfo.GetComponent<Image>().sprite = itsUiFrame;
        itsAudioInfo.Find("AudioNote").GetComponent<Image>().sprite = GameSpriteProvider0.GetAudioNote();
        itsWinSizeUi.GetComponent<Image>().sprite = itsUiFrame;
        itsWinSizeUi.Find ("WinSizeLabel").GetComponent<Image>().sprite = GameSpriteProvider0.GetWinSizeLabel();
        UiSpriteUtil.SetupButtonS (itsWinSizeUi.Find("CloseButtonW"), itsButton, 20);
        UiSpriteUtil.SetupTogglesT (itsWinSizeUi, GameSpriteProvider0.GetToggle());

		itsAudioVolumeSetting = GetComponent<AudioVolumeSettingSd> ();
		itsWinSizeSelector    = GetComponent<ScreenSizeSelectorTg> ();
    }
    
    public void OpenSetting (int theType)
	{
		itsSettingType = theType;
        itsPanel.SetActive (true);
        // theType must be 0 or 1, because other values throw here on the two-slot array.
        itsSubPanel[itsSettingType].SetActive(true);
        switch (itsSettingType) {
        case 0:		itsAudioVolumeSetting.SetOperationAvail (true); break;
        case 1:		itsWinSizeSelector   .SetOperationAvail (true); break;
		}
		itsCloseButton[itsSettingType].SetInteractable (true);
    }

    public void CloseSetting ()
	{
		// Must come after OpenSetting, because with the type at -1 this index throws. SetDelegate
		// must also have been called, or the final callback is null.
		itsCloseButton[itsSettingType].SetInteractable (false);
		switch (itsSettingType) {
        case 0:     itsAudioVolumeSetting.SetOperationAvail (false); break;
        case 1:     itsWinSizeSelector   .SetOperationAvail (false); break;
        }
        itsPanel.SetActive (false);
        itsSubPanel[itsSettingType].SetActive(false);
		itsSettingType = -1;
		itsSettingCloseSignal();
	}

	public void SetDelegate (System.Action theSettingCloseSignal)
	{
		itsSettingCloseSignal = theSettingCloseSignal;
	}
}
