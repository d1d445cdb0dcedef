/*
 * Holds an encounter count and two option values for each of 7 NPCs. The setters cap counts at
 * 1000 and clamp options to 0–255. SaveStatus writes a record of index, count, option 1 and option
 * 2 only for NPCs with some non-zero value, and LoadStatus reads records until it meets index 15.
 */
using System;
using UnityEngine;

public class GameStatusNpc : GameStatus
{

    private int[] itsEncounterCount = new int[7]; // NPC接触回数
    private int[] itsOption1 = new int[7]; // NPC備考1
    private int[] itsOption2 = new int[7]; // NPC備考2

    public override void InitializeStatus()
    {
        Array.Fill(itsEncounterCount, 0);
        Array.Fill(itsOption1, 0);
        Array.Fill(itsOption2, 0);
    }

    public override void LoadStatus()
    {
        int theIndex;
        // Each loaded record overwrites only its own index; the other NPCs keep their prior
        // values.
        while (true)
        {
            theIndex = itsGetInt(4);
            if (theIndex == 15)
            {
                break;
            }
            itsEncounterCount[theIndex] = itsGetInt(10);
            itsOption1[theIndex] = itsGetInt(8);
            itsOption2[theIndex] = itsGetInt(8);
        }
    }

    public override bool SaveStatus()
    {
        // When every NPC is still all zero, SaveStatus writes nothing, not even the 15 terminator,
        // and returns false.
        bool isSaved = false;
        for (int i = 0; i < 7; i++)
        {
            if (0 < itsEncounterCount[i] || 0 < itsOption1[i] || 0 < itsOption2[i])
            {
                itsSetInt(i, 4);
                itsSetInt(itsEncounterCount[i], 10);
                itsSetInt(itsOption1[i], 8);
                itsSetInt(itsOption2[i], 8);
                isSaved = true;
            }
        }
        if (isSaved)
        {
            itsSetInt(15, 4);
        }
        return isSaved;
    }

    public int CountEncounter(int theId)
    {
        // Increments only below 1000, so once the count reaches 1000 it stays there.
        if (itsEncounterCount[theId] < 1000)
        {
            itsEncounterCount[theId]++;
            itsUpdateMark();
        }
        return itsEncounterCount[theId];
    }

    public int RefEncounter(int theId)
    {
        return itsEncounterCount[theId];
    }

    public int GetOption1(int theId)
    {
        return itsOption1[theId];
    }

    public int GetOption2(int theId)
    {
        return itsOption2[theId];
    }

    public void SetEncounter(int theId, int theValue)
    {
        itsEncounterCount[theId] = Mathf.Clamp(theValue, 0, 1000);
        itsUpdateMark();
    }

    public void SetOption1(int theId, int theValue)
    {
        itsOption1[theId] = Mathf.Clamp(theValue, 0, 255);
        itsUpdateMark();
    }

    public void SetOption2(int theId, int theValue)
    {
        itsOption2[theId] = Mathf.Clamp(theValue, 0, 255);
        itsUpdateMark();
    }
}
