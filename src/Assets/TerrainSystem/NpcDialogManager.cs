/*
 * Base class for NPC conversations that start when the player runs into the NPC. Encounter blocks
 * movement and the console menu, updates several counters, notifies NpcMotor, and calls
 * StartDialog, which subclasses override to post their lines. They finish with EndDialog, which
 * posts a separator and then unblocks input. The NPC stays held until the player is at least 1.2
 * units away. GameStatusOpend and SetGameLog must have supplied the status and the shared log
 * before any encounter.
 */
using System.Collections;
using UnityEngine;

public class NpcDialogManager : MonoBehaviour, IFieldObjectAction
{
    [SerializeField] private int itsDialogId;

    private GameStatusNpc itsGameStatus;
    /// <summary>
    /// itsLongCount is the stored encounter count for this dialog id. itsMiddleCount counts
    /// encounters since this instance was made, and itsShortCountOut counts separate sessions.
    /// itsShortCountIn counts talks within the current session and is reset to 1 when a new session
    /// begins.
    /// </summary>
    private int itsLongCount;
    private int itsMiddleCount;
    private int itsShortCountOut;
    private int itsShortCountIn;
    private bool itsHoldFlag;
    protected GameStatusHolder itsStatusHolder;
    protected static GameLogManager itsGameLog;

    private void GameStatusOpend(GameStatusHolder theStatusHolder)
    {
        itsStatusHolder = theStatusHolder;
        itsGameStatus = theStatusHolder.RefNpcStatus();
        itsLongCount = itsGameStatus.RefEncounter(itsDialogId);
    }

    public Vector3 Encounter(int theDirection)
    {
        HomeBaseController.SetBlock(true);
        ConsoleMenu.SetBlock(true);

        // Stopping a pending EndDialogSequence leaves itsHoldFlag true, so talking again before
        // walking away counts as the same session.
        StopAllCoroutines();

        // CountEncounter is called only on this instance's first encounter; later encounters keep
        // its result.
        if (itsMiddleCount == 0)
        {
            itsLongCount = itsGameStatus.CountEncounter(itsDialogId);
            LogHandler.DisplayLog("LongCount " + itsLongCount + " / " + itsDialogId);
        }

        // For example, talking three times without walking away gives ShortCountOut 1 and
        // ShortCountIn 1, 2, then 3.
        if (itsHoldFlag)
        {
            itsShortCountIn++;
        }
        else
        {
            itsShortCountOut++;
            itsShortCountIn = 1;
        }
        itsMiddleCount++;

        GetComponent<NpcMotor>().DialogStart(theDirection);
        StartDialog();
        return Vector3.zero;
    }

    protected virtual void StartDialog()
    {
        // This is the fallback when a subclass adds no lines: it shows the object's name and ends
        // the dialog through DefaultDone.
        itsGameLog.AddLog(2, "No dialods. " + gameObject.name, DefaultDone);
    }

    protected void DefaultDone()
    {
        EndDialog();
    }

    /// <summary>
    /// Subclasses must reach this when their lines end; until then, movement and the menu stay
    /// blocked.
    /// </summary>
    protected void EndDialog()
    {
        itsGameLog.AddLog(0, "--", EndDialog2);
    }

    private void EndDialog2()
    {
        HomeBaseController.SetBlock(false);
        ConsoleMenu.SetBlock(false);
        // The hold is set before the coroutine, so an encounter during the walk-away counts as the
        // same session.
        itsHoldFlag = true;

        StartCoroutine(EndDialogSequence());
    }

    private IEnumerator EndDialogSequence()
    {
        Transform theTransform = transform;

        yield return null;

        // Polls every 0.1 s until the player is 1.2 units or more away, then waits 0.2 s before
        // releasing the NPC.
        while (PlayerDistanceOrigin1.GetDistance(theTransform) < 1.2f)
        {
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(0.2f);

        GetComponent<NpcMotor>().DialogEnd();
        itsHoldFlag = false;
    }

    protected int RefLongCount()
    {
        return itsLongCount;
    }

    protected int RefMiddleCount()
    {
        return itsMiddleCount;
    }

    protected int RefShortCountIn()
    {
        return itsShortCountIn;
    }

    protected int RefShortCountOut()
    {
        return itsShortCountOut;
    }

    protected void WaitTime(float theTime, System.Action theDoneSignal)
    {
        StartCoroutine(WaitTimeSequence(theTime, theDoneSignal));
    }
    private IEnumerator WaitTimeSequence(float theTime, System.Action theDoneSignal)
    {
        yield return new WaitForSeconds(theTime);
        theDoneSignal();
    }


    public static void SetGameLog(GameLogManager theGameLog)
    {
        itsGameLog = theGameLog;
    }

    protected int GetOption1()
    {
        return itsGameStatus.GetOption1(itsDialogId);
    }

    protected int GetOption2()
    {
        return itsGameStatus.GetOption2(itsDialogId);
    }

    protected void SetOption1(int theValue)
    {
        itsGameStatus.SetOption1(itsDialogId, theValue);
    }

    protected void SetOption2(int theValue)
    {
        itsGameStatus.SetOption2(itsDialogId, theValue);
    }

}
