/*
 * While a game status is open, Update passes the unread mail count to the prompt each time it
 * changes. SendMail and ResetMail write to that status's mail log.
 */
using UnityEngine;

public class MailManager : MonoBehaviour
{
    [SerializeField] private MailPromptAction itsMailPrompt;

    private GameStatusMail itsGameStatus;
    /// <summary>
    /// Starting at -1, and going back to -1 on close, makes the first Update after an open refresh
    /// the prompt unless the count itself is -1.
    /// </summary>
    private int itsUnreadCount = -1;

    private void GameStatusOpend(GameStatusHolder theStatusHolder)
    {
        itsGameStatus = theStatusHolder.RefMailStatus();
    }

    private void GameStatusClosed()
    {
        itsGameStatus = null;
        itsUnreadCount = -1;
    }

    // Mails come from here and are read at the terminal: the prompt follows the unread count.
    private void Update()
    {
        if (itsGameStatus == null)
        {
            return;
        }
        int theUnreadCount = itsGameStatus.GetUnreadCount();
        if (theUnreadCount != itsUnreadCount)
        {
            itsUnreadCount = theUnreadCount;
            itsMailPrompt.SetPrompt(theUnreadCount);
        }
    }

    public void SendMail(int theMailId)
    {
        // Needs an open status, because itsGameStatus is null before GameStatusOpend and after
        // GameStatusClosed.
        itsGameStatus.AddMailLog(theMailId, true);
    }

    public void ResetMail()
    {
        itsGameStatus.ResetMailLog();
    }
}
