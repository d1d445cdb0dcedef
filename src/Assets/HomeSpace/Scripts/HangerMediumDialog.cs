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
        this.itsEncounterSignal = theEncounterSignal;
        this.itsInitFlag = RefLongCount() == 0;
        this.itsResetFlag = 9 < SortieManager.RefShortLevel();
        return this.itsResetFlag || this.itsInitFlag;
    }

    protected override void StartDialog()
    {
        if (this.RefMiddleCount() == 1)
        {
            this.itsEncounterSignal();
            itsGameLog.AddLog(2, "こんちは。", new Action(this.MediumAsk));
            if (this.itsInitFlag)
            {
                this.itsInitFlag = false;
                itsGameLog.AppendLog("僕は､ここで神の使いをやってるドンドコだよ。");
                itsGameLog.AppendLog("神の使いって､動作設定の仲介をしてるだけだけど。");
                itsGameLog.AppendLog("“音量” や “お節介モード” の設定を変更したい時は僕に言ってね。");
            }
            if (this.itsResetFlag)
            {
                itsGameLog.AppendLog("ゲームはクリアしてるから､リセット可能だよ。");
                itsGameLog.AppendLog("リセット後は最初のエリアから再開するけど､現在の装備等は保存されるから");
                itsGameLog.AppendLog("ゲームの進行は随分楽になると思うよ。");
            }
            itsGameLog.AppendLog("それで､用件は何だい。");
            return;
        }
        itsGameLog.AddLog(2, "また何か。", new Action(this.MediumAsk));
    }

    private void MediumAsk()
    {
        if (this.itsResetFlag)
        {
            itsGameLog.AddPrompt(3, "０：挨拶しただけです。 ／ １：音量調節 ／ ２：お節介モード ／ ３：リセット", 3, new Action<int>(this.MediumConfirm1));
            return;
        }
        itsGameLog.AddPrompt(3, "０：挨拶しただけです。 ／ １：音量調節 ／ ２：お節介モード", 2, new Action<int>(this.MediumConfirm1));
    }

    private void MediumConfirm1(int theResult)
    {
        switch (theResult)
        {
            case 1:
                itsGameLog.OverwriteLog(1, "音量調節", new Action(this.SettingAudioLevel));
                return;
            case 2:
                itsGameLog.OverwriteLog(1, "お節介モード", new Action(this.SettingMeddlerMode));
                return;
            case 3:
                itsGameLog.OverwriteLog(1, "リセット", new Action(this.ResetGame));
                return;
            default:
                itsGameLog.OverwriteLog(1, "挨拶しただけです。", new Action(this.NoTask));
                return;
        }
    }

    private void SettingAudioLevel()
    {
        itsGameLog.AddLog(2, "それじゃあ、僕が神楽を舞ってる間に調整してね。", new Action(this.AskAudioLevel));
    }

    private void AskAudioLevel()
    {
        itsGameLog.AddPrompt(3, "上下の矢印キーで調整して数字の０キーで終了します。", 0, new Action<int>(this.ConfirmAudioLevel));
        (base.transform.Find("AudioSetting")).GetComponent<AudioVolumeSetting>().StartSetting();
    }

    private void ConfirmAudioLevel(int theResult)
    {
        if (theResult == 0)
        {
            itsGameLog.AddLog(0, "音量設定終了", new Action(this.EndAudioLevel));
            return;
        }
        if (Application.isEditor)
        {
            print("ERR");
        }
    }

    private void EndAudioLevel()
    {
        (base.transform.Find("AudioSetting")).GetComponent<AudioVolumeSetting>().EndSetting(new Action(this.EndAudioLevel2));
    }

    private void EndAudioLevel2()
    {
        this.MediumNext();
    }

    private void SettingMeddlerMode()
    {
        if (this.itsStatusHolder.GetMeddlerMode())
        {
            itsGameLog.AddLog(2, "現在､お節介モードだよ。", new Action(this.AskMeddlerModeOff));
            itsGameLog.AppendLog("お節介モードを解除すると､一部の操作ガイドが出なくなるよ。");
            return;
        }
        itsGameLog.AddLog(2, "お節介モードは解除されてるよ。", new Action(this.AskMeddlerModeOn));
    }

    private void AskMeddlerModeOff()
    {
        itsGameLog.AddPrompt(3, "０：そのまま。 ／ １：解除します。", 1, new Action<int>(this.ConfirmMeddlerModeOff));
    }

    private void ConfirmMeddlerModeOff(int theResult)
    {
        if (theResult == 1)
        {
            itsGameLog.OverwriteLog(1, "解除します。", new Action(this.UpdateMeddlerModeOff));
            return;
        }
        if (theResult == 0)
        {
            itsGameLog.OverwriteLog(1, "そのまま。", new Action(this.MediumNext));
            return;
        }
        if (Application.isEditor)
        {
            print("ERR");
        }
    }

    private void UpdateMeddlerModeOff()
    {
        this.itsStatusHolder.SetMeddlerMode(false);
        itsGameLog.AddLog(2, "はい､解除したよ。", new Action(this.MediumNext));
    }

    private void AskMeddlerModeOn()
    {
        itsGameLog.AddPrompt(3, "０：そのまま。 ／ １：設定します。", 1, new Action<int>(this.ConfirmMeddlerModeOn));
    }

    private void ConfirmMeddlerModeOn(int theResult)
    {
        if (theResult == 1)
        {
            itsGameLog.OverwriteLog(1, "設定します。", new Action(this.UpdateMeddlerModeOn));
            return;
        }
        if (theResult == 0)
        {
            itsGameLog.OverwriteLog(1, "そのまま。", new Action(this.MediumNext));
            return;
        }
        if (Application.isEditor)
        {
            print("ERR");
        }
    }

    private void UpdateMeddlerModeOn()
    {
        this.itsStatusHolder.SetMeddlerMode(true);
        itsGameLog.AddLog(2, "はい､設定したよ。", new Action(this.MediumNext));
    }

    private void ResetGame()
    {
        itsGameLog.AddLog(2, "本当にリセットするのかい。", new Action(this.AskReset));
    }

    private void AskReset()
    {
        itsGameLog.AddPrompt(3, "０：そのまま。 ／ １：リセットします。", 1, new Action<int>(this.ConfirmReset));
    }

    private void ConfirmReset(int theResult)
    {
        if (theResult == 1)
        {
            itsGameLog.OverwriteLog(1, "リセットします。", new Action(this.GameResetOn));
            return;
        }
        if (theResult == 0)
        {
            itsGameLog.OverwriteLog(1, "そのまま。", new Action(this.MediumNext));
            return;
        }
        if (Application.isEditor)
        {
            print("ERR");
        }
    }

    private void GameResetOn()
    {
        itsGameLog.AddLog(2, "では､処理の都合が有るから一旦終了するよ。", new Action(this.GameResetWait1));
    }

    private void GameResetWait1()
    {
        this.WaitTime(0.8f, new Action(this.GameResetFlow));
    }

    private void GameResetFlow()
    {
        itsGameLog.AddLog(0, "　：", new Action(this.GameResetWait2));
        itsGameLog.AppendLog("　：");
        itsGameLog.AppendLog("　：");
        itsGameLog.AppendLog("　：");
        itsGameLog.AppendLog("　：");
        itsGameLog.AppendLog("　：");
        itsGameLog.AppendLog("　：");
    }

    private void GameResetWait2()
    {
        this.WaitTime(0.2f, new Action(this.GameResetMain));
    }

    private void GameResetMain()
    {
        this.itsHomeBaseController.ResetRequest();
        base.EndDialog();
    }

    private void MediumNext()
    {
        itsGameLog.AddLog(2, "他に何か。", new Action(this.AskNext));
    }

    private void AskNext()
    {
        if (this.itsResetFlag)
        {
            itsGameLog.AddPrompt(3, "０：もう無いです。 ／ １：音量調節 ／ ２：お節介モード ／ ３：リセット", 3, new Action<int>(this.ConfirmNext));
            return;
        }
        itsGameLog.AddPrompt(3, "０：もう無いです。 ／ １：音量調節 ／ ２：お節介モード", 2, new Action<int>(this.ConfirmNext));
    }

    private void ConfirmNext(int theResult)
    {
        switch (theResult)
        {
            case 1:
                itsGameLog.OverwriteLog(1, "音量調節", new Action(this.SettingAudioLevel));
                return;
            case 2:
                itsGameLog.OverwriteLog(1, "お節介モード", new Action(this.SettingMeddlerMode));
                return;
            case 3:
                itsGameLog.OverwriteLog(1, "リセット", new Action(this.ResetGame));
                return;
            default:
                itsGameLog.OverwriteLog(1, "もう無いです。", new Action(this.EndTask));
                return;
        }
    }

    private void EndTask()
    {
        itsGameLog.AddLog(2, "また何か有れば何時でも言ってね。", new Action(this.DefaultDone));
    }

    private void NoTask()
    {
        itsGameLog.AddLog(2, "それは御丁寧にどうも。", new Action(this.DefaultDone));
    }
}
