/*
 * Runs the battle scene as a chain of callbacks: the console opens, the screen fades in, the
 * player sorties, a "Ready" log line plays, and then input, enemies and the player are switched on
 * and the phase becomes BATTLE. The scene ends in one of two ways: Escape during BATTLE makes the
 * player withdraw, or the sortie's failure callback waits five seconds. Both routes reach
 * ExitToHome1, which fades out, closes the game and the console, and then closes the scene. The
 * static itsEnemySpace is read by other scripts as a parent transform and is cleared just before
 * the scene closes.
 */
using System;
using System.Collections;
using UnityEngine;

public class BattleFieldController : SceneController {
    private enum enumScenePhase2 { INIT, BATTLE, EXIT, OUT }

    [SerializeField] private GamePlayerController2 itsPlayer;
    [SerializeField] private ConsoleManager2      itsConsole;
    [SerializeField] private BattleLogManager     itsBattleLog;
    [SerializeField] private GameObject           itsGameSpace;

    private enumScenePhase2 itsPhase = enumScenePhase2.INIT;

    /// <summary>
    /// Static, so docking and explosion code can parent objects here without holding this
    /// controller; SetDummySpace can also assign it.
    /// </summary>
    public static Transform itsEnemySpace = null;

    public override void OpenSceneForward () {
        itsEnemySpace = itsGameSpace.transform.Find("GameEnemies");

        itsConsole.OpenConsole(OpenSceneF1);
    }

    private void OpenSceneF1 () {
        GetComponent<PlayerEntryManagerS>().OpenGame();

        GlobalFader.FadeIn(0.5f, OpenSceneF2);

        // Parts under the game space that define BattleFieldOpen are told the battle opened;
        // DontRequireReceiver keeps objects without it from raising errors.
        itsGameSpace.BroadcastMessage("BattleFieldOpen", this, SendMessageOptions.DontRequireReceiver);
    }

    private void OpenSceneF2 () {
        itsPlayer.Sortie(OpenSceneF3, BattleFail);
    }

    private void OpenSceneF3 () {
        itsBattleLog.AddLog("Ready", OpenSceneF4);
    }

    private void OpenSceneF4 () {
        AudioClipPlayer2.PlayReady();
        System.GC.Collect();

        GetComponent<MouseClickDispatcher>().SetActive(true);

        GetComponent<EnemyMother>().StartEnemy();

        itsPlayer.Activate();

        itsPhase = enumScenePhase2.BATTLE;
    }

    private void Update () {
        if (itsPhase == enumScenePhase2.BATTLE)
            if (Input.GetButton("void") == false && Input.GetButtonDown("Escape")) {
                itsPhase = enumScenePhase2.EXIT;

                GetComponent<EnemyMother>().StopEnemy();

                GetComponent<MouseClickDispatcher>().SetActive(false);

                itsPlayer.Withdraw(ExitToHome1);
            }
    }

    /// <summary>
    /// Failure callback from the sortie. Setting OUT stops Update from accepting Escape, so only
    /// the delayed exit below runs.
    /// </summary>
    private void BattleFail () {
        itsPhase = enumScenePhase2.OUT;

        GetComponent<EnemyMother>().StopEnemy();

        GetComponent<MouseClickDispatcher>().SetActive(false);

        StartCoroutine(FailSequence());
    }

    private IEnumerator FailSequence () {
        yield return new WaitForSeconds(5f);

        ExitToHome1();
    }

    private void ExitToHome1 () {
        GlobalFader.FadeOut(0.5f, ExitToHome2);

        itsGameSpace.BroadcastMessage("BattleFieldClose", this, SendMessageOptions.DontRequireReceiver);
        itsEnemySpace.BroadcastMessage("TerminalClear", SendMessageOptions.DontRequireReceiver);
    }

    private void ExitToHome2 () {
        GetComponent<PlayerEntryManagerS>().CloseGame();

        itsConsole.CloseConsole(() => StartCoroutine(ExitSequence()));
    }

    private IEnumerator ExitSequence () {
        // Cleared before the short wait so nothing spawned during the scene close is parented into
        // the old space.
        itsEnemySpace = null;
        yield return new WaitForSeconds(0.1f);

        SceneCloseBackward();
    }

    public static void SetDummySpace (Transform theDummySpace) {
        itsEnemySpace = theDummySpace;
    }
}
