/*
 * Keeps an ordered log of up to 1024 mail IDs, where 511 marks empty slots and ends the saved
 * list. An unread mail is stored as its ID plus itsUnreadShift. AddMailLog appends to the first
 * empty slot, and GetMailLog reads an entry and can mark it read. GetLogStatus and GetUnreadCount
 * scan only the filled prefix, and ResetMailLog compacts the log after dropping certain IDs.
 */
using System;

public class GameStatusMail : GameStatus
{

    private readonly int itsUnreadShift = 250;
    private int[] itsMailLog = new int[1024]; // メールログ

    public override void InitializeStatus()
    {
        Array.Fill(itsMailLog, 511);
        // A new log starts with four unread entries.
        itsMailLog[0] = 218 + itsUnreadShift;
        itsMailLog[1] = 219 + itsUnreadShift;
        itsMailLog[2] = 220 + itsUnreadShift;
        itsMailLog[3] = GlobalData.DefaultArm + itsUnreadShift;
    }

    public override void LoadStatus()
    {
        int theIndex;
        for (int i = 0; i <= 1024; i++) // a full list is followed by its terminator too
        {
            theIndex = itsGetInt(9);
            if (theIndex == 511)
            {
                break;
            }
            itsMailLog[i] = theIndex;
        }
    }

    public override bool SaveStatus()
    {
        bool isSaved = true;
        for (int i = 0; i < 1024; i++)
        {
            if (itsMailLog[i] == 511)
            {
                break;
            }
            itsSetInt(itsMailLog[i], 9);
        }
        itsSetInt(511, 9);
        return isSaved;
    }

    public void AddMailLog(int theMailId, bool theUnreadFlag)
    {
        for (int i = 0; i < 1024; i++)
        {
            if (itsMailLog[i] == 511)
            {
                LogHandler.DisplayLog("AddMailLog " + theMailId + " at " + i);
                itsMailLog[i] = theUnreadFlag ? theMailId + itsUnreadShift : theMailId;
                itsUpdateMark();
                break;
            }
        }
    }

    public int GetMailLog(int theLogPosition, bool theReadFlag)
    {
        int theResult = itsMailLog[theLogPosition];
        // Any stored value of 250 or more counts as unread; for example, 260 returns 10 and, with
        // theReadFlag set, is stored back as 10.
        if (itsUnreadShift <= theResult)
        {
            theResult -= itsUnreadShift;
            LogHandler.DisplayLog(" unread " + theResult);
            if (theReadFlag)
            {
                itsMailLog[theLogPosition] = theResult;
                itsUpdateMark();
                LogHandler.DisplayLog("  update");
            }
        }
        return theResult;
    }

    /// <summary>
    /// Returns the index of the first 511 (end of log) and the first unread index, or end minus one
    /// when nothing is unread. For example, [5, 260, 7, 511] gives (3, 1), [5, 7, 511] gives (2,
    /// 1), and an empty log gives (0, -1).
    /// </summary>
    public (int i, int j) GetLogStatus()
    {
        int theTopEnd = 1024;
        int theTopUnread = -1;
        int aData;
        for (int i = 0; i < 1024; i++)
        {
            aData = itsMailLog[i];
            if (aData == 511)
            {
                theTopEnd = i;
                break;
            }
            else if ((theTopUnread < 0) && (itsUnreadShift <= aData))
            {
                theTopUnread = i;
            }
        }
        if (theTopUnread < 0)
        {
            theTopUnread = theTopEnd - 1;
        }
        return (theTopEnd, theTopUnread);
    }

    public int GetUnreadCount()
    {
        int theResult = 0;
        for (int i = 0; i < 1024; i++)
        {
            if (itsMailLog[i] == 511)
            {
                break;
            }
            else if (itsUnreadShift <= itsMailLog[i])
            {
                theResult++;
            }
        }
        return theResult;
    }

    public void ResetMailLog()
    {
        int thePosition = 0;
        int aData;
        // Compacts in place: entries 201–210 are dropped, later entries shift left, and the freed
        // tail is refilled with 511, so [5, 203, 7, 511] becomes [5, 7, 511, 511]. Unread values
        // are kept because they are at least 211.
        for (int i = 0; i < 1024; i++)
        {
            aData = itsMailLog[i];
            if (aData == 511)
            {
                for (; thePosition < i; thePosition++)
                {
                    itsMailLog[thePosition] = 511;
                }
                break;
            }
            else if ((aData <= 200) || (211 <= aData))
            {
                // ignore "無題" "-------"
                if (thePosition < i)
                {
                    itsMailLog[thePosition] = aData;
                }
                thePosition++;
            }
        }
    }

    public void ClearMailLog()
    {
        Array.Fill(itsMailLog, 511);
    }
}
