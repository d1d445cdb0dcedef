/*
 * Terminal that opens a menu-driven UI when the player runs into it. Encounter blocks movement and
 * the console menu, sets up canvas sprites on first use, and turns the camera on. Once that
 * finishes, a log line's callback starts TerminalSequence, which polls for a close request.
 * CommandClose either backs out of an open subsystem or, from the main menu, disables every button
 * and requests closing. Closing then turns the camera off and unblocks input.
 */
using System.Collections;
using UnityEngine;

public class NpcTerminalManager : MonoBehaviour, IFieldObjectAction
{
    [SerializeField] private Transform itsCanvas;
    [SerializeField] private TerminalCameraAction itsCamera;
    [SerializeField] private GameLogManager itsGameLog;

    private Transform itsPanel;

    private Transform itsMainMenu;
    private UiButtonSwitcher itsMailButton;
    private UiButtonSwitcher itsEquipButton;
    private UiButtonSwitcher itsEnemyButton;
    /// <summary>
    /// Indexed by the value passed to SelectSubsystem; -1 in itsCurrentSubsystem means the main
    /// menu is showing.
    /// </summary>
    [SerializeField] private TerminalSubsystem[] itsSubsystem = new TerminalSubsystem[3];
    private int itsCurrentSubsystem = -1;

    private UiButtonSwitcher itsCloseButton;

    private bool itsCloseRequest;
    /// <summary>
    /// Runs TerminalSpritesSetup once per instance, at the first encounter rather than in Awake.
    /// </summary>
    private bool itsInitFlag = true;

    private void Awake()
    {
        itsPanel = itsCanvas.Find("TerminalPanel");
        itsMainMenu = itsPanel.Find("MainMenu");
        itsCloseButton = itsPanel.Find("CloseButton").GetComponent<UiButtonSwitcher>();
        itsMailButton = itsMainMenu.Find("MailButton").GetComponent<UiButtonSwitcher>();
        itsEquipButton = itsMainMenu.Find("EquipButton").GetComponent<UiButtonSwitcher>();
        itsEnemyButton = itsMainMenu.Find("EnemyButton").GetComponent<UiButtonSwitcher>();
        transform.Find("TerminalWall").GetComponent<SpriteRenderer>().sprite = GameSpriteProvider1.GetMap()[62];
    }

    public Vector3 Encounter(int theDirection)
    {
        HomeBaseController.SetBlock(true);
        ConsoleMenu.SetBlock(true);

        if (itsInitFlag)
        {
            itsCanvas.GetComponent<TerminalSpritesSetup>().Setup();
            itsInitFlag = false;
        }

        // The camera calls OpenPeriod during its turn-on and OpenDone at the end. The buttons
        // become interactive only in OpenDone.
        itsCamera.TurnOn(OpenPeriod, OpenDone);
        return Vector3.zero;
    }

    private void OpenPeriod()
    {
        itsPanel.Find("TerminalTitle").gameObject.SetActive(false);
    }
    private void OpenDone()
    {
        // Polling starts only after the log calls back. A CommandClose before then still sets the
        // request, and the sequence sees it on its first check.
        itsGameLog.AddLog(3, "情報端末にアクセス中です。マウスで操作して下さい。", () =>
        {
            StartCoroutine(TerminalSequence());
        });

        itsMailButton.SetInteractable(true);
        itsEquipButton.SetInteractable(true);
        itsEnemyButton.SetInteractable(true);
        itsCloseButton.SetInteractable(true);
    }

    private IEnumerator TerminalSequence()
    {
        while (!itsCloseRequest)
        {
            yield return new WaitForSeconds(0.1f);
        }

        // Cleared here so the next terminal session starts without a pending close.
        itsCloseRequest = false;
        itsGameLog.OverwriteLog(0, "--", () =>
        {
            itsCamera.TurnOff(ClosePeriod, CloseDone);
        });
    }

    private void ClosePeriod()
    {
        itsPanel.Find("TerminalTitle").gameObject.SetActive(true);
    }

    private void CloseDone()
    {
        HomeBaseController.SetBlock(false);
        ConsoleMenu.SetBlock(false);
    }

    public void CommandClose()
    {
        // Inside a subsystem, Close works as a back button: it shows the main menu again and
        // returns without closing. The close button itself stays enabled throughout.
        if (itsCurrentSubsystem >= 0)
        {
            itsSubsystem[itsCurrentSubsystem].CloseSubsystem();
            itsMainMenu.gameObject.SetActive(true);
            itsMailButton.SetInteractable(true);
            itsEquipButton.SetInteractable(true);
            itsEnemyButton.SetInteractable(true);
            itsCurrentSubsystem = -1;
            return;
        }

        // All four buttons stay disabled until the next OpenDone, so no command arrives during
        // shutdown.
        itsMailButton.SetInteractable(false);
        itsEquipButton.SetInteractable(false);
        itsEnemyButton.SetInteractable(false);
        itsCloseButton.SetInteractable(false);
        itsCloseRequest = true;
    }

    public void SelectSubsystem(int theIndex)
    {
        // theIndex must be a valid index into itsSubsystem; it is stored before use so
        // CommandClose knows which subsystem to close.
        itsCurrentSubsystem = theIndex;

        itsMailButton.SetInteractable(false);
        itsEquipButton.SetInteractable(false);
        itsEnemyButton.SetInteractable(false);
        itsMainMenu.gameObject.SetActive(false);

        itsSubsystem[itsCurrentSubsystem].OpenSubsystem();
    }
}
