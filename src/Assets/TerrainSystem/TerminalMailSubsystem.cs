/*
 * Lists the mail log on the terminal. Opening copies one title for each entry up to the log end
 * and puts the cursor on the top unread entry. Selecting reads that entry with the true flag and
 * reports the unread count.
 */
using UnityEngine;

public class TerminalMailSubsystem : TerminalSubsystem
{
    private GameStatusMail itsMailStatus;
    private string[] itsMailTitle;

    protected override int SubsystemOpen()
    {
        itsMailStatus = itsStatusHolder.RefMailStatus();
        (int theLogEnd, int theTopUnread) = itsMailStatus.GetLogStatus();
        itsMailTitle = new string[theLogEnd];
        for (int i = 0; i < theLogEnd; i++)
        {
            itsMailTitle[i] = "Mail " + itsMailStatus.GetMailLog(i, false).ToString("D3");
        }
        // A negative top unread index starts the cursor on the first entry.
        return Mathf.Max(theTopUnread, 0);
    }

    protected override int RefItemCount()
    {
        return itsMailTitle.Length;
    }

    protected override string GetItemText(int theIndex)
    {
        return itsMailTitle[theIndex];
    }

    protected override string SelectItem(int theIndex)
    {
        int theMailId = itsMailStatus.GetMailLog(theIndex, true);
        return "Mail " + theMailId.ToString("D3") + " read (" + itsMailStatus.GetUnreadCount() + " unread)";
    }
}
