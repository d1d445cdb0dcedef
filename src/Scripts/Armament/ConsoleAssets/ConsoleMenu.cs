/*
 * Shows up to ten numbered menu lines with a pointer and turns number-key presses into selections.
 * Setup stores the callback and line texts, OpenMenu reveals them, and SetActive, SetBlock and
 * CloseMenu move a phase that decides whether input is read. ACTIVE reads keys, DISPLAY shows
 * lines without the pointer, BLOCK keeps the pointer but ignores input, and OFF hides everything.
 * SetHighlight swaps a line to its highlight copy.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System;

public class ConsoleMenu : MonoBehaviour
{
    /// <summary>
    /// When false, the MenuH children are never looked up, so SetHighlight cannot be used.
    /// </summary>
    [SerializeField] private bool isHighlightAvail;

    private TextMeshProUGUI[] itsMenuTextN = new TextMeshProUGUI[10];
    private TextMeshProUGUI[] itsMenuTextH = new TextMeshProUGUI[10];
    private GameObject itsPointer;
    /// <summary>
    /// True for lines that have text; only these can be pointed at.
    /// </summary>
    private bool[] itsMenuFlag = new bool[10];
    private Vector3 itsPointerPosition;
    private int itsCurrentMenu;

    private enum enumMenuPhase
    {
        INIT,
        OFF,
        DISPLAY,
        BLOCK,
        ACTIVE
    }

    private enumMenuPhase itsMenuPhase;

    /// <summary>
    /// Set by the last ConsoleMenu to run Awake; the static SetBlock acts on that one alone.
    /// </summary>
    private static ConsoleMenu itsInstance;

    private Action<int> itsMenuSelectSignal;

    void Awake()
    {
        Transform thisTransform = transform;

        TextMeshProUGUI thisTextMesh1;
        TextMeshProUGUI thisTextMesh2;

        itsInstance = this;

        for (int i=0; i<10; i++)
        {
            thisTextMesh1 = thisTransform.Find("MenuN" + i.ToString("D1")).GetComponent<TextMeshProUGUI>();
            thisTextMesh1.enabled = false;

            itsMenuTextN[i] = thisTextMesh1;

            if (isHighlightAvail)
            {
                thisTextMesh2 = thisTransform.Find("MenuH" + i.ToString("D1")).GetComponent<TextMeshProUGUI>();
                thisTextMesh2.enabled = false;

                itsMenuTextH[i] = thisTextMesh2;
            }
        }

        itsPointer = thisTransform.Find("MenuPointer").gameObject;
        itsPointerPosition = itsPointer.transform.localPosition;
        itsPointer.GetComponent<Image>().sprite = GameSpriteProvider.GetMenuPointer();
        itsPointer.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (itsMenuPhase != enumMenuPhase.ACTIVE)
        {
            return;
        }

        // Holding void freezes selection while it is held.
        if (Input.GetButton("void"))
        {
            return;
        }

        int thisSelect = -1;

        // If several keys go down in the same frame, only the first match in order 0 to 9 counts.
        if (Input.GetButtonDown("Select0"))
        {
            thisSelect = 0;
        }
        else if (Input.GetButtonDown("Select1"))
        {
            thisSelect = 1;
        }
        else if (Input.GetButtonDown("Select2"))
        {
            thisSelect = 2;
        }
        else if (Input.GetButtonDown("Select3"))
        {
            thisSelect = 3;
        }
        else if (Input.GetButtonDown("Select4"))
        {
            thisSelect = 4;
        }
        else if (Input.GetButtonDown("Select5"))
        {
            thisSelect = 5;
        }
        else if (Input.GetButtonDown("Select6"))
        {
            thisSelect = 6;
        }
        else if (Input.GetButtonDown("Select7"))
        {
            thisSelect = 7;
        }
        else if (Input.GetButtonDown("Select8"))
        {
            thisSelect = 8;
        }
        else if (Input.GetButtonDown("Select9"))
        {
            thisSelect = 9;
        }

        if (thisSelect >= 0)
        {
            MoveCurrent(thisSelect, true);
        }

        return;
    }

    private void MoveCurrent(int theCurrent, bool theNotifyFlag)
    {
        if (theCurrent == itsCurrentMenu)
        {
            return;
        }

        // Lines without text are ignored, so the pointer and callback never reach them.
        if (itsMenuFlag[theCurrent] == false)
        {
            return;
        }

        itsCurrentMenu = theCurrent;

        itsPointerPosition.y = 81 - (itsCurrentMenu * 18);
        itsPointer.transform.localPosition = itsPointerPosition;

        // Setup passes false so the initial position does not echo back to the caller.
        if (theNotifyFlag)
        {
            itsMenuSelectSignal(itsCurrentMenu);
        }
    }

    public void Setup(Action<int> theMenuSelectSignal, string[] theMenuText, int theCurrentMenu)
    {
        itsMenuSelectSignal = theMenuSelectSignal;

        for (int i=0; i<10; i++)
        {
            // An empty string marks a blank line, and a label reads e.g. "3  Name" with two
            // spaces. theMenuText needs at least ten entries.
            if(theMenuText[i] != "")
            {
                itsMenuTextN[i].text = i.ToString("D1") + "  " + theMenuText[i];
                if (isHighlightAvail)
                {
                    itsMenuTextH[i].text = itsMenuTextN[i].text;
                }
                itsMenuFlag[i] = true;
            }
            else
            {
                itsMenuFlag[i] = false;
            }
        }

        MoveCurrent(theCurrentMenu, false);

        // Lines stay hidden until OpenMenu.
        itsMenuPhase = enumMenuPhase.OFF;
    }

    public void OpenMenu(bool theActiveFlag)
    {
        for (int i=0; i<10; i++)
        {
            if (itsMenuFlag[i])
            {
                itsMenuTextN[i].enabled = true;
            }
        }

        // Without the flag the lines show in DISPLAY and wait for SetActive(true).
        if (theActiveFlag)
        {
            itsPointer.SetActive(true);
            itsMenuPhase = enumMenuPhase.ACTIVE;
        }
        else
        {
            itsMenuPhase = enumMenuPhase.DISPLAY;
        }
    }

    public void CloseMenu()
    {
        itsMenuPhase = enumMenuPhase.OFF;
        itsPointer.SetActive(false);
        foreach (TextMeshProUGUI m in itsMenuTextN)
        {
            m.enabled = false;
        }
        if (isHighlightAvail)
        {
            foreach (TextMeshProUGUI m in itsMenuTextH)
            {
                m.enabled = false;
            }
        }
    }

    /// <summary>
    /// Toggles only between DISPLAY and ACTIVE; in OFF or BLOCK it does nothing.
    /// </summary>
    public void SetActive(bool theValue)
    {
        if (theValue)
        {
            if (itsMenuPhase == enumMenuPhase.DISPLAY)
            {
                itsPointer.SetActive(true);
                itsMenuPhase = enumMenuPhase.ACTIVE;
            }
        }
        else
        {
            if (itsMenuPhase == enumMenuPhase.ACTIVE)
            {
                itsPointer.SetActive(false);
                itsMenuPhase = enumMenuPhase.DISPLAY;
            }
        }
    }

    /// <summary>
    /// Pauses input without hiding the pointer; in any phase other than ACTIVE or BLOCK it does
    /// nothing.
    /// </summary>
    public static void SetBlock(bool theValue)
    {
        if (theValue)
        {
            if (itsInstance.itsMenuPhase == enumMenuPhase.ACTIVE)
            {
                itsInstance.itsMenuPhase = enumMenuPhase.BLOCK;
            }
        }
        else
        {
            if (itsInstance.itsMenuPhase == enumMenuPhase.BLOCK)
            {
                itsInstance.itsMenuPhase = enumMenuPhase.ACTIVE;
            }
        }
    }

    public void SetHighlight(int theIndex, bool theValue)
    {
        // Swaps the visible copy regardless of phase, so it can show a line even while the menu is
        // hidden.
        itsMenuTextN[theIndex].enabled = !theValue;
        itsMenuTextH[theIndex].enabled = theValue;
    }

}
