/*
 * Base for console panels: opening and closing are handed to the ConsoleMotor on the same object,
 * whose completion is forwarded to the caller's callback. Subclasses fill the SetupSprites,
 * StartConsole and StopConsole hooks. The last two run when a game status holder is handed over or
 * withdrawn.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ConsoleManager : MonoBehaviour
{
    [SerializeField] protected Image itsMaskImage;

    protected GameStatusHolder itsStatusHolder;

    /// <summary>
    /// Holds one pending callback only; a second open or close call replaces it.
    /// </summary>
    private Action itsDoneSignal;

    void Awake()
    {
        SetupSprites();
    }

    public void OpenConsole(Action theDoneSignal)
    {
        itsDoneSignal = theDoneSignal;

        GetComponent<ConsoleMotor>().OpenConsole(MotorOpenDone);
    }

    public void CloseConsole(Action theDoneSignal)
    {
        itsDoneSignal = theDoneSignal;

        GetComponent<ConsoleMotor>().CloseConsole(MotorCloseDone);
    }

    private void MotorOpenDone()
    {
        itsDoneSignal();
    }

    private void MotorCloseDone()
    {
        itsDoneSignal();
    }

    public void GameStatusOpend(GameStatusHolder theStatusHolder)
    {
        itsStatusHolder = theStatusHolder;

        StartConsole();
    }

    public void GameStatusClosed()
    {
        itsStatusHolder = null;

        StopConsole();
    }

    protected virtual void SetupSprites()
    {
    }

    protected virtual void StartConsole()
    {
    }

    protected virtual void StopConsole()
    {

    }

}
