using System;
using UnityEngine;

public class HangerOperatorDialog : NpcDialogManager
{
    [SerializeField]
    private SortieManager itsSortieManager;

    [SerializeField]
    private ArmamentManagerM itsArmamentManager;

    private int itsTotalSortie;

    private int itsLastArea;

    private SortieManager.enumBattleResult itsLastResult;

    private int itsConsecutiveResult;

    private const int itsSortieLimit = 250000;

    protected override void StartDialog()
    {
        this.itsTotalSortie = this.itsSortieManager.RefTotalSortie();
        this.itsLastArea = this.itsSortieManager.RefLastArea();
        if (this.itsTotalSortie == 0)
        {
            itsGameLog.AddLog(2, "出撃の準備は出来てるわよ。", new Action(this.DefaultDone));
            itsGameLog.AppendLog("取りあえず出撃しないと何も始まらないからね。");
            if (this.itsLastArea == 0)
            {
                itsGameLog.AppendLog("演習場は統計の外ですよ。");
                return;
            }
        }
        else
        {
            if (this.RefMiddleCount() == 1)
            {
                var theStatus = this.itsSortieManager.RefLastResult();
                this.itsLastResult = theStatus.Item1;
                this.itsConsecutiveResult = theStatus.Item2;
            }
            itsGameLog.AddLog(2, "ご苦労さん。", new Action(this.OperatorAsk));
            if (this.itsLastResult == SortieManager.enumBattleResult.FAIL && 4 < this.itsConsecutiveResult)
            {
                if (1 < SortieManager.RefLongLevel())
                {
                    GameLogManager gameLog = itsGameLog;
                    gameLog.AppendLog("ちょっと連敗続きみたいね。");
                    gameLog.AppendLog("あまり先を急がない方がいいんじゃない。");
                }
                else if (this.itsConsecutiveResult == this.itsTotalSortie)
                {
                    GameLogManager gameLog2 = itsGameLog;
                    gameLog2.AppendLog("手も足も出ないみたいだけど、大丈夫？");
                    gameLog2.AppendLog("危なくなる前に早めに帰還してね。");
                }
                else
                {
                    GameLogManager gameLog3 = itsGameLog;
                    gameLog3.AppendLog("ちょっと連敗続きみたいね。");
                    gameLog3.AppendLog("慣れないうちは無理しない方がいいわよ。");
                }
            }
            itsGameLog.AppendLog("それで、これまでの出撃状況を確認しておく？");
        }
    }

    private void OperatorAsk()
    {
        itsGameLog.AddPrompt(3, "０：いいえ。 ／ １：はい。", 1, new Action<int>(this.OperatorConfirm));
    }

    private void OperatorConfirm(int theResult)
    {
        if (theResult == 1)
        {
            itsGameLog.OverwriteLog(1, "はい。", new Action(this.DisplayStatus));
            return;
        }
        if (theResult == 0)
        {
            itsGameLog.OverwriteLog(1, "いいえ。", new Action(this.OperatorBye));
            return;
        }
        LogHandler.DisplayLog("ERR: Confirm error.");
    }

    private void DisplayStatus()
    {
        int theLongLevel = SortieManager.RefLongLevel();
        int theWreckCount = this.itsArmamentManager.GetTotalWreck();
        if (this.itsTotalSortie < 250000)
        {
            itsGameLog.AddLog(2, "現在までの出撃回数は " + this.itsTotalSortie.ToString("D") + " 回。", new Action(this.OperatorBye));
        }
        else
        {
            itsGameLog.AddLog(2, "もう数えきれないくらい出撃してるね。", new Action(this.OperatorBye));
        }
        if (theLongLevel < 10)
        {
            itsGameLog.AppendLog("コロニーはまだ壊滅してないけど。");
        }
        else
        {
            itsGameLog.AppendLog("壊滅したコロニーは " + (theLongLevel / 10).ToString("D") + " 箇所。");
        }
        if (this.itsLastResult == SortieManager.enumBattleResult.DONE)
        {
            int theConsecutiveResult = this.itsConsecutiveResult;
            if (theConsecutiveResult < 2)
            {
                itsGameLog.AppendLog("前回の出撃は生還ね。");
            }
            else if (theConsecutiveResult < 250000)
            {
                itsGameLog.AppendLog("前回の出撃は生還。これで " + this.itsConsecutiveResult.ToString("D") + " 回連続ね。");
            }
            else
            {
                itsGameLog.AppendLog("もうずっと出撃は生還してるね。");
            }
        }
        else
        {
            int theConsecutiveResult2 = this.itsConsecutiveResult;
            if (theConsecutiveResult2 < 2)
            {
                itsGameLog.AppendLog("前回の出撃は失敗ね。");
            }
            else if (theConsecutiveResult2 < 250000)
            {
                itsGameLog.AppendLog("前回の出撃は失敗。これで " + this.itsConsecutiveResult.ToString("D") + " 回連続ね。");
            }
            else
            {
                itsGameLog.AppendLog("もうずっと出撃は失敗してるけど、どうしたの。");
            }
        }
        if (0 < theWreckCount)
        {
            itsGameLog.AppendLog("回収した残骸は合計 " + theWreckCount.ToString("D") + " 個。");
        }
        else
        {
            itsGameLog.AppendLog("まだ回収した残骸は無し。");
        }
        if (this.itsLastArea == 0)
        {
            itsGameLog.AppendLog("演習場は統計の外ですけど。");
        }
    }

    private void OperatorBye()
    {
        itsGameLog.AddLog(2, "それじゃ、引き続き任務頑張ってね。", new Action(this.DefaultDone));
    }
}
