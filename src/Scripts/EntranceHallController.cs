/*
 * Runs the entrance menu as a phase machine. The scene opens either with a sound and a background
 * fade (forward) or directly (backward). Control then passes to PlayerEntryManagerM, and
 * MenuSequence sets the MENU phase. In MENU, Update takes at most one input or button flag per
 * frame and moves to a sub-flow: entry, name edit, migrate, help or settings. Each sub-flow
 * reports back through a delegate that restarts MenuSequence, which turns the guide, buttons and
 * clicks back on. Starting a game fades out into SceneCloseForward, and quitting shows the ending
 * image before SceneCloseBackward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class EntranceHallController : SceneController {
    [SerializeField]
    private GameObject itsEnding;
    [SerializeField]
    private OperationGuideManager itsOperationGuide;
    [SerializeField]
    private SettingManager itsSettingManager;
    [SerializeField]
    private HelpManager itsHelpManager;
    [SerializeField]
    private UiButtonSwitcher itsQuitButton;
    [SerializeField]
    private UiButtonSwitcher itsHelpButton;
    [SerializeField]
    private UiButtonSwitcher itsAudioButton;
    [SerializeField]
    private UiButtonSwitcher itsWinSizeButton;
    [SerializeField]
    private CameraBackgroundFader itsBackgroundFader;
    private PlayerEntryManagerM itsEntryManager;
    /// <summary>
    /// Set by the public Command methods and read only in the MENU phase. MenuSequence clears them
    /// before entering MENU, so clicks made during a sub-flow are discarded.
    /// </summary>
    private bool itsQuitFlag;
    private bool itsHelpFlag;
    private bool itsAudioFlag;
    private bool itsWinSizeFlag;
    private enum enumScenePhase0 {
        INIT,
        MENU,
        MODIFY,
        MIGRATE,
        SETTING,
        HELP,
        ENTER,
        ENDING,
        QUIT
    };
    private enumScenePhase0 itsPhase;
    public override void OpenSceneForward() {
        itsBackgroundFader.FadeColor(Color.black, 0f);
        // The background goes black at once. OpenSceneF and then OpeningSequence are handed to
        // GlobalFader with a 0.5 time.
        GlobalFader.SetStartAction(0.5f, OpenSceneF, () =>{StartCoroutine(OpeningSequence());});
    }
    public override void OpenSceneBackward() {
        GlobalFader.SetDefaultColor(Color.black);
        GlobalFader.SetStartAction(0.5f, OpenScene, true);
    }
    private void OpenSceneF() {
        AudioClipPlayer0.PlayOpening();
        itsBackgroundFader.FadeColor(new Color32(0x33, 0x33, 0x33, 0xff), 0.5f);
    }
    private IEnumerator OpeningSequence() {
        yield return new WaitForSeconds(0.25f);
        GlobalFader.SetDefaultColor(Color.black);
        OpenScene();
    }
    private void OpenScene() {
        // When settings close, the menu comes back through the same MenuSequence path as every
        // other sub-flow.
        itsSettingManager.SetDelegate(() =>{StartCoroutine(MenuSequence());});
        GetComponent<MouseClickDispatcher>().SetActive(true);
        itsEntryManager = GetComponent<PlayerEntryManagerM>();
        // StartTestDone receives whether the game start went ahead; ModifyEntryDone is called when
        // name editing ends.
        itsEntryManager.SetDelegate(StartTestDone, ModifyEntryDone);
        itsEntryManager.OpenMenu();
        StartCoroutine(MenuSequence());
        AudioClipPlayer0.PlayReady();
    }
    private IEnumerator MenuSequence() {
        // Waiting one frame keeps MENU unset for the rest of this frame. A press that just ended a
        // sub-flow is then not read again by Update as a menu command.
        yield return null;
        GetComponent<MouseClickDispatcher>().SetActive(true);
        itsOperationGuide.OpenGuide();
        SwitchButton(true);
        itsQuitFlag = false;
        itsHelpFlag = false;
        itsAudioFlag = false;
        itsWinSizeFlag = false;
        System.GC.Collect();
        itsPhase = enumScenePhase0.MENU;
    }
    /// <summary>
    /// The else-if chain sets the priority when several inputs arrive together: Select, Modify,
    /// Migrate, quit, help, audio, then window size.
    /// </summary>
    private void Update() {
        if (itsPhase == enumScenePhase0.MENU) {
            // While "void" is held no command is taken, but the flags below are still cleared, so
            // button clicks from that frame are lost.
            if (!Input.GetButton("void")) {
                if (Input.GetButtonDown("Select")) {
                    itsPhase = enumScenePhase0.ENTER;
                    GetComponent<MouseClickDispatcher>().SetActive(false);
                    itsOperationGuide.CloseGuide();
                    SwitchButton(false);
                    itsEntryManager.GameStart();
                } else if (Input.GetButtonDown("Modify")) {
                    itsPhase = enumScenePhase0.MODIFY;
                    GetComponent<MouseClickDispatcher>().SetActive(false);
                    itsOperationGuide.CloseGuide();
                    SwitchButton(false);
                    itsEntryManager.ModifyName();
                } else if (Input.GetButtonDown("Migrate")) {
                    itsPhase = enumScenePhase0.MIGRATE;
                    GetComponent<MouseClickDispatcher>().SetActive(false);
                    itsOperationGuide.CloseGuide();
                    SwitchButton(false);
                    itsEntryManager.MigrateStatus(MigrateStatusDone);
                } else if (Input.GetButtonDown("Escape") || itsQuitFlag) {
                    itsPhase = enumScenePhase0.ENDING;
                    GetComponent<MouseClickDispatcher>().SetActive(false);
                    itsOperationGuide.CloseGuide();
                    itsEntryManager.CloseMenu();
                    SwitchButton(false);
                    itsBackgroundFader.FadeColor(Color.black, 0.3f);
                    GlobalFader.FadeOut(0.5f, () =>{StartCoroutine(EndingSequence());});
                } else if (Input.GetButtonDown("Help") || itsHelpFlag) {
                    itsPhase = enumScenePhase0.HELP;
                    itsOperationGuide.CloseGuide();
                    SwitchButton(false);
                    itsHelpManager.OpenHelp(() =>{StartCoroutine(MenuSequence());});
                } else if (itsAudioFlag) {
                    itsPhase = enumScenePhase0.SETTING;
                    itsOperationGuide.CloseGuide();
                    SwitchButton(false);
                    itsSettingManager.OpenSetting(0);
                } else if (itsWinSizeFlag) {
                    itsOperationGuide.CloseGuide();
                    itsPhase = enumScenePhase0.SETTING;
                    SwitchButton(false);
                    itsSettingManager.OpenSetting(1);
                }
            }
            // The flags are cleared every MENU frame, including the frame that changes phase, so a
            // click counts for one frame only.
            itsQuitFlag = false;
            itsHelpFlag = false;
            itsAudioFlag = false;
            itsWinSizeFlag = false;
        }
    }
    /// <summary>
    /// Turns the four corner buttons (and their cursor types) on or off together.
    /// </summary>
    private void SwitchButton(bool theValue) {
        itsQuitButton.SetInteractable(theValue);
        itsHelpButton.SetInteractable(theValue);
        itsAudioButton.SetInteractable(theValue);
        itsWinSizeButton.SetInteractable(theValue);
    }
    /// <summary>
    /// true fades out and then leaves the scene forward through EnterSequence; false returns to the
    /// menu.
    /// </summary>
    private void StartTestDone(bool theStatus) {
        if (theStatus) {
            itsEntryManager.CloseMenu();
            GlobalFader.FadeOut(0.5f, () =>{StartCoroutine(EnterSequence());});
        } else {
            StartCoroutine(MenuSequence());
        }
    }
    private void ModifyEntryDone() {
        StartCoroutine(MenuSequence());
    }
    private void MigrateStatusDone() {
        StartCoroutine(MenuSequence());
    }
    private IEnumerator EnterSequence() {
        yield return null;
        SceneCloseForward();
    }
    /// <summary>
    /// Shows the ending image and waits 0.5 s. QUIT then leaves Update with nothing to do while the
    /// scene closes backward.
    /// </summary>
    private IEnumerator EndingSequence() {
        itsEnding.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        itsPhase = enumScenePhase0.QUIT;
        SceneCloseBackward();
    }
    /// <summary>
    /// Button hooks that only raise a flag, so clicks go through the same MENU-phase handling as
    /// key presses.
    /// </summary>
    public void CommandQuit() {
        itsQuitFlag = true;
    }
    public void CommandHelp() {
        itsHelpFlag = true;
    }
    public void CommandAudio() {
        itsAudioFlag = true;
    }
    public void CommandWinSize() {
        itsWinSizeFlag = true;
    }
}
