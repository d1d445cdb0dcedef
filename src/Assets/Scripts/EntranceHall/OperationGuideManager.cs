/*
 * Shows a control guide whose visibility the player can toggle, with the choice kept in
 * PlayerPrefs. OpenGuide enables toggling, shows the note and restores the stored choice,
 * defaulting to shown. CloseGuide hides everything and stops toggling.
 */
using UnityEngine;
using UnityEngine.UI;

public class OperationGuideManager : MonoBehaviour
{
    readonly string itsPrefsKey = "UserPrefs_OperationGuide";

    GameObject	itsGuideBody;
    GameObject	itsGuideNote;
    bool		itsActiveFlag;
    bool		itsDisplayFlag;
    
    void Awake ()
    {
        Transform	itsRoot = transform;
        Transform	itsGuide;

        itsGuide = itsRoot.Find("GuideBody");
        itsGuideBody = itsGuide.gameObject;
        itsGuide.Find("CenterGuide").GetComponent<Image>().sprite = GameSpriteProvider0.GetCenterGuide();
        itsGuide.Find("LeftGuide"  ).GetComponent<Image>().sprite = GameSpriteProvider0.GetLeftGuide();
        itsGuide.Find("RightGuide" ).GetComponent<Image>().sprite = GameSpriteProvider0.GetRightGuide();

        itsGuideNote = itsRoot.Find("GuideNote").gameObject;
        itsGuideNote.GetComponent<Image>().sprite = GameSpriteProvider0.GetGuideNote();
    }

	void Update ()
	{
        // Toggles only between OpenGuide and CloseGuide and not while the "void" button is held;
        // each toggle writes 1 or 0 under the key.
        if (itsActiveFlag && !Input.GetButton("void") && Input.GetButtonDown("Guide")) {
            itsDisplayFlag = !itsDisplayFlag;
            itsGuideBody.SetActive(itsDisplayFlag);
            PlayerPrefs.SetInt(itsPrefsKey, itsDisplayFlag ? 1 : 0);
        }
	}

    public void OpenGuide ()
    {
        itsActiveFlag = true;
        itsDisplayFlag = (PlayerPrefs.GetInt (itsPrefsKey, 1 ) != 0);
        // A stored 0 leaves the body untouched, so this relies on the body already being inactive.
        if (itsDisplayFlag) {
            itsGuideBody.SetActive (true);
        }
        itsGuideNote.SetActive (true);
    }
    
    public void CloseGuide ()
    {
        itsActiveFlag  = false;
        itsDisplayFlag = false;
        itsGuideBody.SetActive (false);
        itsGuideNote.SetActive (false);
    }
}
