/*
 * Ties the audio volume slider to a saved status. The slider starts locked.
 * SetOperationAvail(true) opens the status under GetFileName and loads its volume only when
 * TestEntryName returns a non-empty name, and SetOperationAvail(false) closes the status again.
 */
using UnityEngine;

public class AudioVolumeSettingSd : PlayerEntryManager
{
	UiSliderSwitcher	itsSliderSwitcher;
	bool		isOperationAvail;

	void Start ()
	{
		itsSliderSwitcher = transform.Find ("SettingPanel").Find ("AudioSetting").Find ("AudioVolumeSlider").GetComponent<UiSliderSwitcher> ();
		itsSliderSwitcher.SetInteractable (false);
	}

	public void SetOperationAvail (bool theValue)
	{
		if (theValue) {
			isOperationAvail = itsStatusHolder.TestEntryName (GetFileName ()) != "";
			if (isOperationAvail) {
				itsStatusHolder.OpenStatus (GetFileName ());
				itsSliderSwitcher.SetValue (itsStatusHolder.GetAudioVolume ());
			}
		} else if (isOperationAvail) {
			isOperationAvail = false;
			itsStatusHolder.CloseStatus ();
		}
		itsSliderSwitcher.SetInteractable (isOperationAvail);
	}

	public void ChangeVolume (float theValue)
	{
		if (isOperationAvail) {
			// Slider values are rounded to whole numbers before they are stored.
			itsStatusHolder.SetAudioVolume (Mathf.RoundToInt (theValue));
		}
	}
}
