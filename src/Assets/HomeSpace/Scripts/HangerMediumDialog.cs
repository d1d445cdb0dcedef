/*
 * Runs the settings NPC as a chain of game-log callbacks: each AddLog, OverwriteLog or AddPrompt
 * call names the step to run next. Control moves from the greeting to a menu, then into audio
 * volume, meddler mode or game reset, and back to MediumNext until the player declines. TestStatus
 * must run before the dialog starts, because it stores the encounter callback and the init and
 * reset flags that StartDialog and the menus read. The reset option is offered only when
 * itsResetFlag is set.
 */
using System;
using UnityEngine;

public class HangerMediumDialog : NpcDialogManager
{
    [SerializeField]
    private HomeBaseController itsHomeBaseController;

    private bool itsInitFlag;

    private bool itsResetFlag;

    private Action itsEncounterSignal;

    public bool TestStatus(Action theEncounterSignal)
    {
        itsEncounterSignal = theEncounterSignal;
        // A long count of 0 marks the first meeting, which adds the self-introduction.
        itsInitFlag = RefLongCount() == 0;
        // A short level of 10 or more enables the reset option and its explanation.
        itsResetFlag = 9 < SortieManager.RefShortLevel();
        return itsResetFlag || itsInitFlag;
    }

    protected override void StartDialog()
    {
        if (RefMiddleCount() == 1)
        {
            // Fires only on the first talk of this meeting, letting the controller hide its
            // prompt.
            itsEncounterSignal();
            itsGameLog.AddLog(2, "こんちは。", MediumAsk);
            if (itsInitFlag)
            {
                itsInitFlag = false;
                itsGameLog.AppendLog("僕は､ここで神の使いをやってるドンドコだよ。");
                itsGameLog.AppendLog("神の使いって､動作設定の仲介をしてるだけだけど。");
                itsGameLog.AppendLog("“音量” や “お節介モード” の設定を変更したい時は僕に言ってね。");
            }
            if (itsResetFlag)
            {
                itsGameLog.AppendLog("ゲームはクリアしてるから､リセット可能だよ。");
                itsGameLog.AppendLog("リセット後は最初のエリアから再開するけど､現在の装備等は保存されるから");
                itsGameLog.AppendLog("ゲームの進行は随分楽になると思うよ。");
            }
            itsGameLog.AppendLog("それで､用件は何だい。");
            return;
        }
        itsGameLog.AddLog(2, "また何か。", MediumAsk);
    }

    private void MediumAsk()
    {
        if (itsResetFlag)
        {
            // The third argument matches the highest listed option: 3 when reset is offered, 2
            // otherwise.
            itsGameLog.AddPrompt(3, "０：挨拶しただけです。 ／ １：音量調節 ／ ２：お節介モード ／ ３：リセット", 3, MediumConfirm1);
            return;
        }
        itsGameLog.AddPrompt(3, "０：挨拶しただけです。 ／ １：音量調節 ／ ２：お節介モード", 2, MediumConfirm1);
    }

    private void MediumConfirm1(int theResult)
    {
        // The default branch handles 0 and any other value as a plain greeting.
        switch (theResult)
        {
            case 1:
                itsGameLog.OverwriteLog(1, "音量調節", SettingAudioLevel);
                return;
            case 2:
                itsGameLog.OverwriteLog(1, "お節介モード", SettingMeddlerMode);
                return;
            case 3:
                itsGameLog.OverwriteLog(1, "リセット", ResetGame);
                return;
            default:
                itsGameLog.OverwriteLog(1, "挨拶しただけです。", NoTask);
                return;
        }
    }

    private void SettingAudioLevel()
    {
        itsGameLog.AddLog(2, "それじゃあ、僕が神楽を舞ってる間に調整してね。", AskAudioLevel);
    }

    private void AskAudioLevel()
    {
        // Volume adjustment starts alongside the prompt. Only a result of 0 moves on to
        // EndAudioLevel.
        itsGameLog.AddPrompt(3, "上下の矢印キーで調整して数字の０キーで終了します。", 0, ConfirmAudioLevel);
        transform.Find("AudioSetting").GetComponent<AudioVolumeSetting>().StartSetting();
    }

    private void ConfirmAudioLevel(int theResult)
    {
        if (theResult == 0)
        {
            itsGameLog.AddLog(0, "音量設定終了", EndAudioLevel);
            return;
        }
        if (Application.isEditor)
        {
            print("ERR");
        }
    }

    private void EndAudioLevel()
    {
        // EndSetting receives EndAudioLevel2 as its callback, so the menu returns only after the
        // audio setting has finished.
        transform.Find("AudioSetting").GetComponent<AudioVolumeSetting>().EndSetting(EndAudioLevel2);
    }

    private void EndAudioLevel2()
    {
        MediumNext();
    }

    private void SettingMeddlerMode()
    {
        // Offers whichever switch is the opposite of the current setting, then each answer returns
        // to MediumNext.
        if (itsStatusHolder.GetMeddlerMode())
        {
            itsGameLog.AddLog(2, "現在､お節介モードだよ。", AskMeddlerModeOff);
            itsGameLog.AppendLog("お節介モードを解除すると､一部の操作ガイドが出なくなるよ。");
            return;
        }
        itsGameLog.AddLog(2, "お節介モードは解除されてるよ。", AskMeddlerModeOn);
    }

    private void AskMeddlerModeOff()
    {
        itsGameLog.AddPrompt(3, "０：そのまま。 ／ １：解除します。", 1, ConfirmMeddlerModeOff);
    }

    private void ConfirmMeddlerModeOff(int theResult)
    {
        if (theResult == 1)
        {
            itsGameLog.OverwriteLog(1, "解除します。", UpdateMeddlerModeOff);
            return;
        }
        if (theResult == 0)
        {
            itsGameLog.OverwriteLog(1, "そのまま。", MediumNext);
            return;
        }
        if (Application.isEditor)
        {
            print("ERR");
        }
    }

    private void UpdateMeddlerModeOff()
    {
        // The status holder is updated before the confirmation line is logged.
        itsStatusHolder.SetMeddlerMode(false);
        itsGameLog.AddLog(2, "はい､解除したよ。", MediumNext);
    }

    private void AskMeddlerModeOn()
    {
        itsGameLog.AddPrompt(3, "０：そのまま。 ／ １：設定します。", 1, ConfirmMeddlerModeOn);
    }

    private void ConfirmMeddlerModeOn(int theResult)
    {
        if (theResult == 1)
        {
            itsGameLog.OverwriteLog(1, "設定します。", UpdateMeddlerModeOn);
            return;
        }
        if (theResult == 0)
        {
            itsGameLog.OverwriteLog(1, "そのまま。", MediumNext);
            return;
        }
        if (Application.isEditor)
        {
            print("ERR");
        }
    }

    private void UpdateMeddlerModeOn()
    {
        itsStatusHolder.SetMeddlerMode(true);
        itsGameLog.AddLog(2, "はい､設定したよ。", MediumNext);
    }

    private void ResetGame()
    {
        itsGameLog.AddLog(2, "本当にリセットするのかい。", AskReset);
    }

    private void AskReset()
    {
        itsGameLog.AddPrompt(3, "０：そのまま。 ／ １：リセットします。", 1, ConfirmReset);
    }

    private void ConfirmReset(int theResult)
    {
        if (theResult == 1)
        {
            itsGameLog.OverwriteLog(1, "リセットします。", GameResetOn);
            return;
        }
        if (theResult == 0)
        {
            itsGameLog.OverwriteLog(1, "そのまま。", MediumNext);
            return;
        }
        if (Application.isEditor)
        {
            print("ERR");
        }
    }

    private void GameResetOn()
    {
        // The reset runs as a timed chain: a 0.8-second wait, seven filler lines, a 0.2-second
        // wait, then GameResetMain.
        itsGameLog.AddLog(2, "では､処理の都合が有るから一旦終了するよ。", GameResetWait1);
    }

    private void GameResetWait1()
    {
        WaitTime(0.8f, GameResetFlow);
    }

    private void GameResetFlow()
    {
        itsGameLog.AddLog(0, "　：", GameResetWait2);
        itsGameLog.AppendLog("　：");
        itsGameLog.AppendLog("　：");
        itsGameLog.AppendLog("　：");
        itsGameLog.AppendLog("　：");
        itsGameLog.AppendLog("　：");
        itsGameLog.AppendLog("　：");
    }

    private void GameResetWait2()
    {
        WaitTime(0.2f, GameResetMain);
    }

    private void GameResetMain()
    {
        // Requests the reset from HomeBaseController and then closes the dialog. This branch does
        // not return to MediumNext.
        itsHomeBaseController.ResetRequest();
        EndDialog();
    }

    private void MediumNext()
    {
        itsGameLog.AddLog(2, "他に何か。", AskNext);
    }

    private void AskNext()
    {
        if (itsResetFlag)
        {
            itsGameLog.AddPrompt(3, "０：もう無いです。 ／ １：音量調節 ／ ２：お節介モード ／ ３：リセット", 3, ConfirmNext);
            return;
        }
        itsGameLog.AddPrompt(3, "０：もう無いです。 ／ １：音量調節 ／ ２：お節介モード", 2, ConfirmNext);
    }

    private void ConfirmNext(int theResult)
    {
        // Mirrors MediumConfirm1, except that 0 and any other value end with EndTask instead of
        // NoTask.
        switch (theResult)
        {
            case 1:
                itsGameLog.OverwriteLog(1, "音量調節", SettingAudioLevel);
                return;
            case 2:
                itsGameLog.OverwriteLog(1, "お節介モード", SettingMeddlerMode);
                return;
            case 3:
                itsGameLog.OverwriteLog(1, "リセット", ResetGame);
                return;
            default:
                itsGameLog.OverwriteLog(1, "もう無いです。", EndTask);
                return;
        }
    }

    private void EndTask()
    {
        itsGameLog.AddLog(2, "また何か有れば何時でも言ってね。", DefaultDone);
    }

    private void NoTask()
    {
        itsGameLog.AddLog(2, "それは御丁寧にどうも。", DefaultDone);
    }
}
