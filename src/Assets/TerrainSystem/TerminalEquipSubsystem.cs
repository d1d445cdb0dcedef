/*
 * Lists the armament slots of ArmamentManagerM on the terminal, each with its equipped id, level
 * and wreck count. Selecting any slot above 0 moves it on to the next armament in the occurrence
 * list that no slot holds.
 */
using UnityEngine;

public class TerminalEquipSubsystem : TerminalSubsystem
{
    [SerializeField] private ArmamentManagerM itsArmamentManager;

    private readonly int itsEmptySlot = 127;

    protected override int SubsystemOpen()
    {
        return 0;
    }

    protected override int RefItemCount()
    {
        return itsArmamentManager.RefRigCount();
    }

    protected override string GetItemText(int theSlot)
    {
        int theArmId = itsArmamentManager.RefEquippedArm(theSlot);
        // Any id above 99, the empty value 127 included, prints as a dash.
        if (99 < theArmId)
        {
            return theSlot.ToString("D2") + "  -";
        }
        return theSlot.ToString("D2") + "  #" + theArmId.ToString("D2")
            + " Lv" + itsArmamentManager.RefCurrentLevel(theArmId)
            + " Wreck " + itsArmamentManager.RefWreckCount(theArmId);
    }

    // The slot takes the next armament that has appeared and is not equipped yet; after the last, it is emptied.
    protected override string SelectItem(int theSlot)
    {
        if (theSlot == 0)
        {
            return "Slot 00 holds the standard armament.";
        }

        int theCurrent = itsArmamentManager.RefEquippedArm(theSlot);
        // An empty slot starts as already past its current arm, so it takes the first free one.
        // Example: occurrences 3, 5, 8, end; slot 1 holds 5 and another slot holds 8. 3 is
        // skipped, 5 sets the flag, 8 is in use, the end is reached, so slot 1 is emptied; the
        // next select gives it 3.
        bool thePassedFlag = theCurrent == itsEmptySlot;
        for (int i = 0; i < 100; i++)
        {
            int theArmId = itsArmamentManager.RefOccurrence(i);
            if (theArmId == itsEmptySlot)
            {
                break;
            }
            if (theArmId == theCurrent)
            {
                thePassedFlag = true;
            }
            else if (thePassedFlag && !IsEquipped(theArmId))
            {
                itsArmamentManager.SetEquippedArm(theSlot, theArmId);
                return "Slot " + theSlot.ToString("D2") + " equips #" + theArmId.ToString("D2") + ".";
            }
        }
        itsArmamentManager.SetEquippedArm(theSlot, itsEmptySlot);
        return "Slot " + theSlot.ToString("D2") + " is empty.";
    }

    private bool IsEquipped(int theArmId)
    {
        // Scans slots 0 to 12, including the slot being changed.
        for (int i = 0; i < 13; i++)
        {
            if (itsArmamentManager.RefEquippedArm(i) == theArmId)
            {
                return true;
            }
        }
        return false;
    }
}
