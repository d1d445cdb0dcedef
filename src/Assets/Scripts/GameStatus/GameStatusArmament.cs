/*
 * Keeps progress for up to 100 armament IDs: current and next level, wreck count, and the order in
 * which armaments first appeared. It also keeps up to 15 equipped slots and a current/next rig
 * level pair. Next levels are only raised by SetNextLevel or SetNextRigLevel, and they become
 * current only through LevelUp or RigLevelUp. LevelUp also appends a first-time armament to the
 * appearance list through AddOccurrence. SaveStatus and LoadStatus stream the same fields in the
 * same order with the same width arguments, and each setter and counter calls itsUpdateMark after
 * a change.
 */
using System;
using UnityEngine;

public class GameStatusArmament : GameStatus
{

    /// <summary>
    /// Cap shared by AddWreck and SetWreckCount.
    /// </summary>
    private readonly int itsWreckLimit = 2050000; // 間接: 機甲上限

    public enum enumArmamentRigLevel
    {
        INIT,
        RIG10,
        RIG13
    }

    private int[] itsCurrentLevel = new int[100]; // 機甲レベル
    private int[] itsNextLevel = new int[100]; // 機甲次回レベル
    private int[] itsWreckCount = new int[100]; // 機甲残骸数
    private int[] itsEquippedArm = new int[15]; // 機甲装着
    private int[] itsOccurrence = new int[100]; // 機甲登場履歴
    private enumArmamentRigLevel itsCurrentRigLevel; // 機甲レベル
    private enumArmamentRigLevel itsNextRigLevel; // 機甲次回レベル

    public override void InitializeStatus()
    {
        Array.Fill(itsCurrentLevel, 0);
        Array.Fill(itsNextLevel, 0);
        Array.Fill(itsWreckCount, 0);
        // 127 marks an empty slot in both arrays and is also the value that ends the saved lists,
        // so it cannot serve as a real armament ID.
        Array.Fill(itsEquippedArm, 127);
        Array.Fill(itsOccurrence, 127);
        // The default armament starts at level 1 in both fields, sits in equip slot 0 and heads
        // the appearance list; slot 0 is neither saved nor loaded, so it keeps this value.
        itsCurrentLevel[GlobalData.DefaultArm] = 1;
        itsNextLevel[GlobalData.DefaultArm] = 1;
        itsEquippedArm[0] = GlobalData.DefaultArm;
        itsOccurrence[0] = GlobalData.DefaultArm;
        itsCurrentRigLevel = enumArmamentRigLevel.INIT;
        itsNextRigLevel = enumArmamentRigLevel.INIT;
    }

    public override void LoadStatus()
    {
        // Stored values outside INIT..RIG13 are clamped into that range, so a stored 3 loads as
        // RIG13.
        itsCurrentRigLevel = (enumArmamentRigLevel)Mathf.Clamp(itsGetInt(2), (int)enumArmamentRigLevel.INIT, (int)enumArmamentRigLevel.RIG13);
        itsNextRigLevel = (enumArmamentRigLevel)Mathf.Clamp(itsGetInt(2), (int)enumArmamentRigLevel.INIT, (int)enumArmamentRigLevel.RIG13);
        int theIndex;
        int i;
        for (i = 1; i < 15; i++)
        {
            itsEquippedArm[i] = itsGetInt(7);
        }
        // Each record is an index followed by current level, next level and wreck count, and an
        // index of 127 ends the records; IDs not listed keep whatever values they held before
        // loading.
        while (true)
        {
            theIndex = itsGetInt(7);
            if (theIndex == 127)
            {
                break;
            }
            itsCurrentLevel[theIndex] = itsGetInt(3);
            itsNextLevel[theIndex] = itsGetInt(3);
            itsWreckCount[theIndex] = itsGetInt(21);
        }
        for (i = 0; i <= 100; i++) // a full list is followed by its terminator too
        {
            theIndex = itsGetInt(7);
            if (theIndex == 127)
            {
                break;
            }
            itsOccurrence[i] = theIndex;
        }
    }

    public override bool SaveStatus()
    {
        int i;
        bool isSaved = true;
        itsSetInt((int)itsCurrentRigLevel, 2);
        itsSetInt((int)itsNextRigLevel, 2);
        for (i = 1; i < 15; i++)
        {
            itsSetInt(itsEquippedArm[i], 7);
        }
        for (i = 1; i < 100; i++)
        {
            // Only IDs 1–99 with some non-zero value are written, so untouched armaments add
            // nothing to the stream; ID 0 is never written.
            if (0 < itsWreckCount[i] || 0 < itsNextLevel[i] || 0 < itsCurrentLevel[i])
            {
                itsSetInt(i, 7);
                itsSetInt(itsCurrentLevel[i], 3);
                itsSetInt(itsNextLevel[i], 3);
                itsSetInt(itsWreckCount[i], 21);
            }
        }
        // Ends the record list that the while loop in LoadStatus reads.
        itsSetInt(127, 7);
        for (i = 0; i < 100; i++)
        {
            if (itsOccurrence[i] == 127)
            {
                break;
            }
            itsSetInt(itsOccurrence[i], 7);
        }
        itsSetInt(127, 7);
        return isSaved;
    }

    public int AddWreck(int theId)
    {
        // Saturates at itsWreckLimit instead of growing past it.
        int theResult = Mathf.Min((itsWreckCount[theId] + 1), itsWreckLimit);
        itsWreckCount[theId] = theResult;
        itsUpdateMark();
        return theResult;
    }

    public void SetNextLevel(int theId, int theLevel)
    {
        // Only raises the level; an equal or lower value is ignored without marking a change.
        if (itsNextLevel[theId] < theLevel)
        {
            itsNextLevel[theId] = theLevel;
            itsUpdateMark();
        }
    }

    /// <summary>
    /// Moves the current level one step toward the next level. For example, with current 0 and next
    /// 2, the first call gives 1 and records the first appearance, the second gives 2, and the
    /// third returns false.
    /// </summary>
    public bool LevelUp(int theId)
    {
        bool isLeveled = false;
        if (itsCurrentLevel[theId] < itsNextLevel[theId])
        {
            if (itsCurrentLevel[theId] == 0)
            {
                // 未登場
                AddOccurrence(theId);
            }
            itsCurrentLevel[theId]++;
            isLeveled = true;
            itsUpdateMark();
            LogHandler.DisplayLog("LevelUp " + theId + " " + itsCurrentLevel[theId]);
        }
        return isLeveled;
    }

    public int GetCurrentLevel(int theId)
    {
        return itsCurrentLevel[theId];
    }

    public int GetNextLevel(int theId)
    {
        return itsNextLevel[theId];
    }

    public int GetWreckCount(int theId)
    {
        return itsWreckCount[theId];
    }

    /// <summary>
    /// Unlike SetNextLevel, writes both values exactly as given, with no ordering or range check.
    /// </summary>
    public void SetLevel(int theId, int theCurrentLevel, int theNextLevel)
    {
        itsCurrentLevel[theId] = theCurrentLevel;
        itsNextLevel[theId] = theNextLevel;
        itsUpdateMark();
    }

    public void SetWreckCount(int theId, int theCount)
    {
        // A count above the cap is dropped rather than clamped, leaving the old count in place.
        if (theCount <= itsWreckLimit)
        {
            itsWreckCount[theId] = theCount;
            itsUpdateMark();
        }
    }

    public void SetEquippedArm(int theIndex, int theEquippedArm)
    {
        // Only slots 1–12 can be written here, although SaveStatus and LoadStatus carry slots
        // 1–14.
        if (0 < theIndex && theIndex < 13)
        {
            itsEquippedArm[theIndex] = theEquippedArm;
            itsUpdateMark();
        }
    }

    public int GetEquippedArm(int theIndex)
    {
        return itsEquippedArm[theIndex];
    }

    public bool RigLevelUp()
    {
        bool isLeveled = false;
        if (itsCurrentRigLevel < itsNextRigLevel)
        {
            // Jumps straight to the next rig level, so INIT can become RIG13 in a single call.
            itsCurrentRigLevel = itsNextRigLevel;
            isLeveled = true;
            itsUpdateMark();
        }
        return isLeveled;
    }

    public void SetRigLevel(enumArmamentRigLevel theCurrentLevel, enumArmamentRigLevel theNextLevel)
    {
        itsCurrentRigLevel = theCurrentLevel;
        itsNextRigLevel = theNextLevel;
        itsUpdateMark();
    }

    public void SetNextRigLevel(enumArmamentRigLevel theRigLevel)
    {
        if (itsNextRigLevel < theRigLevel)
        {
            itsNextRigLevel = theRigLevel;
            itsUpdateMark();
        }
    }

    public enumArmamentRigLevel GetRigLevel()
    {
        return itsCurrentRigLevel;
    }

    public int GetRigCount()
    {
        // INIT and RIG10 both give 10.
        return (itsCurrentRigLevel == enumArmamentRigLevel.RIG13) ? 13 : 10;
    }

    public void AddOccurrence(int theId)
    {
        // Places the ID in the first empty slot, so the list keeps first-appearance order. An ID
        // already present is logged and skipped, and when all 100 slots are taken the call does
        // nothing.
        for (int i = 0; i < 100; i++)
        {
            if (itsOccurrence[i] == theId)
            {
                LogHandler.DisplayLog("Armament AddOccurrence Already " + theId);
                return;
            }
            else if (itsOccurrence[i] == 127)
            {
                itsOccurrence[i] = theId;
                itsUpdateMark();
                LogHandler.DisplayLog("Armament AddOccurrence Add " + theId + " " + i);
                return;
            }
        }
    }

    public int GetOccurrence(int theIndex)
    {
        return itsOccurrence[theIndex];
    }
}
