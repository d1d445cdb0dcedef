/*
 * Runs the nine-slot save selection menu. OpenMenu reads each slot's entry name through the status
 * holder, marks empty ones vacant and restores the last selected slot from PlayerPrefs, and Update
 * moves the selector with number buttons or Up/Down. Starting on a vacant slot, or renaming, asks
 * for a name in a coroutine that blocks selection until InputEntryName arrives. The coroutine then
 * creates or rewrites the save and reports back through the delegates set by SetDelegate.
 * MigrateStatus fills vacant slots from the migrator's older saves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerEntryManagerM : PlayerEntryManager
{
    [SerializeField]
    private Text[] itsEntryMenu = new Text[9];

    [SerializeField]
    private GameObject itsEntryGroup;

    [SerializeField]
    private Transform itsEntrySelector;

    [SerializeField]
    private InitialHelpAction itsInitialHelp;

    private GameObject itsVacantMark;
    private InputField itsEntryInput;

    private Vector3 itsEntrySelectorPosition;
    private float itsEntrySelectorBaseY;

    private string itsInputString;
    /// <summary>
    /// True while waiting for InputEntryName; the coroutines wait on it.
    /// </summary>
    private bool itsInputFlag;

    /// <summary>
    /// Set while a coroutine runs, to stop Update changing the slot.
    /// </summary>
    private bool itsBlockFlag;
    private bool itsMenuActiveFlag;

    /// <summary>
    /// True where a slot's file has no valid entry name.
    /// </summary>
    private bool[] itsVacantFlag = new bool[9];

    /// <summary>
    /// Called with true to go into the game, or with false when the name input was left empty.
    /// </summary>
    private System.Action<bool> itsGameStartSignal;
    private System.Action itsModifyNameSignal;

    private void Start()
    {
        // The selector's starting local position is row 0; the menu group, vacant mark and input
        // field start hidden.
        itsEntrySelectorPosition = itsEntrySelector.localPosition;
        itsEntrySelectorBaseY = itsEntrySelectorPosition.y;
        itsVacantMark = itsEntrySelector.Find("EntryVacant").gameObject;
        itsEntryInput = itsEntrySelector.Find("EntryInput").GetComponent<InputField>();
        itsEntryGroup.SetActive(false);
        itsVacantMark.SetActive(false);
        itsEntryInput.gameObject.SetActive(false);
    }

    private void Update()
    {
        // Ignored while the menu is closed, a coroutine is running, or the void button is held.
        if (itsMenuActiveFlag && !itsBlockFlag && !Input.GetButton("void"))
        {
            int selected = -1;
            // Number buttons jump straight to slots 0–8, while Up and Down step by one and stop at
            // the ends.
            if (Input.GetButtonDown("Select1"))
            {
                selected = 0;
            }
            else if (Input.GetButtonDown("Select2"))
            {
                selected = 1;
            }
            else if (Input.GetButtonDown("Select3"))
            {
                selected = 2;
            }
            else if (Input.GetButtonDown("Select4"))
            {
                selected = 3;
            }
            else if (Input.GetButtonDown("Select5"))
            {
                selected = 4;
            }
            else if (Input.GetButtonDown("Select6"))
            {
                selected = 5;
            }
            else if (Input.GetButtonDown("Select7"))
            {
                selected = 6;
            }
            else if (Input.GetButtonDown("Select8"))
            {
                selected = 7;
            }
            else if (Input.GetButtonDown("Select9"))
            {
                selected = 8;
            }
            else if (Input.GetButtonDown("Up") && 0 < itsCurrentEntry)
            {
                selected = itsCurrentEntry - 1;
            }
            else if (Input.GetButtonDown("Down") && itsCurrentEntry < 8)
            {
                selected = itsCurrentEntry + 1;
            }

            // Sound and move happen only when a slot was picked and it differs from the current
            // one.
            if (0 <= selected && selected != itsCurrentEntry)
            {
                AudioClipPlayer0.PlaySelect();
                itsCurrentEntry = selected;
                MoveSelector();
            }
        }
    }

    private void MoveSelector()
    {
        // Rows are 30 units apart going down, so slot 3 sits at base Y − 90.
        itsEntrySelectorPosition.y = itsEntrySelectorBaseY - itsCurrentEntry * 30f;
        itsEntrySelector.localPosition = itsEntrySelectorPosition;
        itsVacantMark.SetActive(itsVacantFlag[itsCurrentEntry]);
    }

    public void OpenMenu()
    {
        int usedCount = 0;
        for (int i = 0; i < 9; i++)
        {
            string entryName = itsStatusHolder.TestEntryName(GetFileName(i));
            itsEntryMenu[i].text = entryName;
            if (entryName != "")
            {
                usedCount++;
                itsVacantFlag[i] = false;
            }
            else
            {
                itsVacantFlag[i] = true;
            }
        }

        // The help message shows only when every slot is vacant.
        if (0 < usedCount)
        {
            itsInitialHelp.DeleteMessage();
        }
        else
        {
            itsInitialHelp.ShowMessage();
        }

        // Last slot stored by CloseMenu, defaulting to 0.
        itsCurrentEntry = PlayerPrefs.GetInt(itsPrefsKey, 0);
        MoveSelector();
        itsEntryGroup.SetActive(true);
        itsMenuActiveFlag = true;
    }

    public void CloseMenu()
    {
        itsMenuActiveFlag = false;
        itsEntryGroup.SetActive(false);
        if (itsInitialHelp != null)
        {
            itsInitialHelp.DeleteMessage();
        }

        PlayerPrefs.SetInt(itsPrefsKey, itsCurrentEntry);
    }

    /// <summary>
    /// Ends name input: hides the field, keeps the trimmed text and releases the waiting coroutine.
    /// </summary>
    public void InputEntryName(string theName)
    {
        itsEntryInput.gameObject.SetActive(false);
        itsInputString = theName.Trim();
        itsInputFlag = false;
    }

    public void GameStart()
    {
        // A vacant slot needs a name first, which GameStartSequence handles; a used slot starts at
        // once.
        if (itsVacantFlag[itsCurrentEntry])
        {
            if (itsInitialHelp != null)
            {
                itsInitialHelp.DeleteMessage();
            }

            StartCoroutine(GameStartSequence());
        }
        else
        {
            itsGameStartSignal(true);
        }
    }

    private IEnumerator GameStartSequence()
    {
        itsBlockFlag = true;
        itsInputFlag = true;
        itsEntryInput.text = "";
        itsEntryInput.gameObject.SetActive(true);
        itsEntryInput.ActivateInputField();
        // Waits frame by frame until InputEntryName clears the flag.
        yield return new WaitWhile(() => itsInputFlag);
        // Empty text after trimming means cancel: no save is made, and the delegate gets false one
        // frame later.
        if (itsInputString != "")
        {
            itsStatusHolder.MakeEntry(GetFileName(), itsInputString);
            itsVacantFlag[itsCurrentEntry] = false;
            itsVacantMark.SetActive(false);
            itsEntryMenu[itsCurrentEntry].text = itsInputString;
            yield return new WaitForSeconds(0.2f);
            itsGameStartSignal(true);
        }
        else
        {
            yield return null;
            itsGameStartSignal(false);
        }

        itsBlockFlag = false;
    }

    public void ModifyName()
    {
        if (itsInitialHelp != null)
        {
            itsInitialHelp.DeleteMessage();
        }

        StartCoroutine(ModifyNameSequence());
    }

    private IEnumerator ModifyNameSequence()
    {
        // Current name read from the file, empty for a vacant slot; it is also the input's
        // starting text.
        string theOldName = itsStatusHolder.TestEntryName(GetFileName());
        itsBlockFlag = true;
        itsInputFlag = true;
        itsEntryInput.text = theOldName;
        itsEntryInput.gameObject.SetActive(true);
        itsEntryInput.ActivateInputField();
        yield return new WaitWhile(() => itsInputFlag);
        // Nothing changes if the name is empty or unchanged.
        if (itsInputString != "" && itsInputString != theOldName)
        {
            // A vacant slot gets a new save; a used slot is opened, renamed and closed, and
            // SetEntryName's dirty mark makes CloseStatus write it.
            if (itsVacantFlag[itsCurrentEntry])
            {
                itsStatusHolder.MakeEntry(GetFileName(), itsInputString);
                itsVacantFlag[itsCurrentEntry] = false;
                itsVacantMark.SetActive(false);
            }
            else
            {
                itsStatusHolder.OpenStatus(GetFileName());
                itsStatusHolder.SetEntryName(itsInputString);
                itsStatusHolder.CloseStatus();
            }

            itsEntryMenu[itsCurrentEntry].text = itsInputString;
        }

        yield return null;
        itsModifyNameSignal();
        itsBlockFlag = false;
    }

    public void MigrateStatus(System.Action theMigrateDoneSignal)
    {
        if (itsInitialHelp != null)
        {
            itsInitialHelp.DeleteMessage();
        }

        StartCoroutine(MigrateSequence(theMigrateDoneSignal));
    }

    private IEnumerator MigrateSequence(System.Action theMigrateDoneSignal)
    {
        GameStatusMigrator theMigrator = GetComponent<GameStatusMigrator>();
        itsBlockFlag = true;
        yield return new WaitForSeconds(0.2f);
        LogHandler.DisplayLog("Migrate start");
        itsVacantMark.SetActive(false);
        // Only vacant slots are tried. Each slot that has an old name gets a new save and is then
        // reopened so the migrator can load the old data before it is closed.
        for (int theIndex = 0; theIndex < 9; theIndex++)
        {
            if (itsVacantFlag[theIndex])
            {
                LogHandler.DisplayLog("Migrate try " + (theIndex + 1));
                string oldName = theMigrator.TestOldStatus(theIndex);
                if (oldName != "")
                {
                    string theFileName = GetFileName(theIndex);
                    LogHandler.DisplayLog("Migrate hit " + oldName);
                    itsStatusHolder.MakeEntry(theFileName, oldName);
                    itsVacantFlag[theIndex] = false;
                    itsEntryMenu[theIndex].text = oldName;
                    // A frame passes between creating a slot and reopening it.
                    yield return null;
                    itsStatusHolder.OpenStatus(theFileName);
                    theMigrator.LoadOldStatus(itsStatusHolder, theIndex);
                    itsStatusHolder.CloseStatus();
                    yield return new WaitForSeconds(0.2f);
                }
            }
        }

        // The vacant mark was hidden during migration and is restored for the selected slot.
        itsVacantMark.SetActive(itsVacantFlag[itsCurrentEntry]);
        LogHandler.DisplayLog("Migrate done");
        theMigrateDoneSignal();
        itsBlockFlag = false;
    }

    public void SetDelegate(System.Action<bool> theGameStartSignal, System.Action theModifyNameSignal)
    {
        itsGameStartSignal = theGameStartSignal;
        itsModifyNameSignal = theModifyNameSignal;
    }
}
