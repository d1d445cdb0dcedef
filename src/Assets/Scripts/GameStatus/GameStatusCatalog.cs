/*
 * Records up to 100 enemy IDs in the order they were first added, with 127 marking empty slots and
 * ending the saved list. AddOccurrence fills the first empty slot and ignores IDs already present.
 * SaveStatus writes the filled prefix plus a terminator, and LoadStatus reads entries back until
 * it reaches that terminator.
 */
using System;

public class GameStatusCatalog : GameStatus
{

    private int[] itsOccurrence = new int[100]; // カタログ情報

    public override void InitializeStatus()
    {
        Array.Fill(itsOccurrence, 127);
    }

    public override void LoadStatus()
    {
        int theIndex;
        for (int i = 0; i <= 100; i++) // a full list is followed by its terminator too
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
        bool isSaved = true;
        for (int i = 0; i < 100; i++)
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

    public void AddOccurrence(int theEnemyId)
    {
        for (int i = 0; i < 100; i++)
        {
            // A duplicate ends the search without logging, unlike the armament version.
            if (itsOccurrence[i] == theEnemyId)
            {
                break;
            }
            else if (itsOccurrence[i] == 127)
            {
                itsOccurrence[i] = theEnemyId;
                itsUpdateMark();
                LogHandler.DisplayLog("Catalog SetOccurrence " + theEnemyId + " at " + i);
                return;
            }
        }
    }

    public int GetOccurrence(int theIndex)
    {
        return itsOccurrence[theIndex];
    }
}
