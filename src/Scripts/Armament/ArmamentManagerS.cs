/*
 * Builds the player's thirteen armament slots from the equipped ids, placing each armament under
 * this object, and drives them during a battle. ArmamentOpen fills the slot and name arrays and
 * hands the first ten names to the console menu. The menu's selection callback picks which of
 * those ten Update fires from held input. Slots 10 to 12 are triggered together by ArmamentStart
 * and released by ArmamentStop. Armaments report busy state through ArmamentBusy, which highlights
 * their menu line.
 */
using UnityEngine;
using System;

public class ArmamentManagerS : ArmamentManager
{
    //generating references
    [SerializeField] private ConsoleMenu itsConsoleMenu;
    [SerializeField] private BattleLogManager itsBattleLog;
    
    /// <summary>
    /// Indexed by slot: 0 to 9 are chosen from the menu, and 10 to 12 run on their own between
    /// ArmamentStart and ArmamentStop. A null entry marks an empty or unresolved slot.
    /// </summary>
    private ArmamentAction[] itsEquippedArmaments = new ArmamentAction[13];
    private string[] itsDisplayName = new string[13];
    private int itsCurrentArmament;
    private bool itsActiveFlag;
    private Action itsLogDoneSignal;

    private void Update()
    {
        if (!itsActiveFlag)
        {
            return;
        }

        // Fires the selected slot only while Select is held and void is not, so holding void stops
        // fire just as it freezes menu input.
        itsEquippedArmaments[itsCurrentArmament]?.SetTrigger(!Input.GetButton("void") && Input.GetButton("Select"));
    }

    protected override void ArmamentOpen()
    {
        Transform thisMainTransform = transform;
        int thisLevel;
        int thisId;
        string thisArmamentName;
        GameObject thisArmamentObj;
        Transform thisArmamentTransform;
        ArmamentAction thisArmamentAction;

        for(int i=0; i<13; i++)
        {
            thisId = itsGameStatus.GetEquippedArm(i);

            // Ids above 99 fall outside the store's 100 slots, so these become blank lines that
            // the menu cannot select.
            if(thisId > 99)
            {// never equip, or, there are device armables
                itsDisplayName[i] = "";
                itsEquippedArmaments[i] = null;
                continue;
            }

            // slot is not empty
            thisArmamentObj = itsArmamentStore.GetArmament(thisId);
            if (!thisArmamentObj)
            {// armament is not exist: this may not be use
                // A missing prefab still gets a label, e.g. id 7 reads "?07". The menu line is
                // then selectable while the slot stays null.
                itsDisplayName[i] = "?" + thisId.ToString("D2");
                itsEquippedArmaments[i] = null;
                continue;
            }

            thisArmamentTransform = thisArmamentObj.transform;
            thisArmamentTransform.parent = thisMainTransform;

            thisArmamentAction = thisArmamentTransform.GetComponent<ArmamentAction>();
            if (thisArmamentAction.GetOffsetMode())
            {
                thisArmamentTransform.localPosition = Vector3.up * 1.8f;
            }
            else
            {
                thisArmamentTransform.localPosition = Vector3.zero;
            }
            thisArmamentAction.SetLayer(gameObject.layer);
            thisArmamentAction.SetMainObject(gameObject);
            thisArmamentAction.SetPlayerFlag(true);
            thisArmamentAction.SetBusySignal(ArmamentBusy, i);

            thisLevel = itsGameStatus.GetCurrentLevel(thisId);
            thisArmamentAction.SetRuntimeLevel(thisLevel);

            thisArmamentName = thisArmamentAction.GetDisplayName();

            // The level suffix appears only when there is more than one level, e.g. "Name" at
            // level 3 becomes "Name_3".
            if (thisArmamentAction.GetMaxLevel() > 1)
            {
                itsDisplayName[i] = thisArmamentName + "_" + thisLevel.ToString("D1");
            }
            else
            {
                itsDisplayName[i] = thisArmamentName;
            }

            itsEquippedArmaments[i] = thisArmamentAction;
        }

        BroadcastMessage("ArmamentReady", SendMessageOptions.DontRequireReceiver);

        itsConsoleMenu.Setup(MenuSelected, itsDisplayName[..10], 0);

        itsConsoleMenu.OpenMenu(false);
        return;
    }

    protected override void ArmamentClose()
    {
        itsConsoleMenu.CloseMenu();
    }

    public void ArmamentStart(Action theDoneSignal)
    {
        bool logEmptyFlag = true;

        itsLogDoneSignal = theDoneSignal;
        itsConsoleMenu.SetActive(true);

        for (int i = 10; i < 13; i++)
        {
            // Each occupied auto slot is triggered once and logs a start line that carries the
            // done callback. With none, the callback runs directly below so the caller is not left
            // waiting.
            if (itsEquippedArmaments[i])
            {
                itsEquippedArmaments[i].SetTrigger(true);
                itsBattleLog.AddLog("Start " + itsDisplayName[i], itsLogDoneSignal);
                logEmptyFlag = false;
            }
        }

        itsActiveFlag = true;

        if (logEmptyFlag)
        {
            theDoneSignal();
        }
    }

    public void ArmamentStop()
    {
        itsActiveFlag = false;
        itsEquippedArmaments[itsCurrentArmament]?.SetTrigger(false);
        for (int i = 10; i < 13; i++)
        {
            itsEquippedArmaments[i]?.SetTrigger(false);
        }

        itsConsoleMenu.SetActive(false);
    }

    private void ArmamentBusy(int theSlotIndex, bool theValue)
    {
        if (theSlotIndex >= 10)
        {
            return;
        }

        itsConsoleMenu.SetHighlight(theSlotIndex, theValue);
    }

    /// <summary>
    /// Ignores reselecting the current slot and lines whose slot is null, such as "?NN"
    /// placeholders. The old armament's trigger is released before switching so it does not keep
    /// firing.
    /// </summary>
    private void MenuSelected(int theValue)
    {
        if (theValue == itsCurrentArmament)
        {
            return;
        }

        if (!itsEquippedArmaments[theValue])
        {
            return;
        }

        AudioClipPlayer2.PlaySelect();

        itsEquippedArmaments[itsCurrentArmament]?.SetTrigger(false);

        itsCurrentArmament = theValue;
    }

    public void SetCollectWrecks(int[] theCollectWrecks)
    {
        itsCollectWrecks = theCollectWrecks;
    }
}
