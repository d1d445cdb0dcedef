/*
 * Reports sortie statistics taken from SortieManager and ArmamentManagerM. With no sorties yet, it
 * only encourages the player. Otherwise it greets them, may warn about a losing streak, and offers
 * a yes/no prompt that leads to DisplayStatus and then OperatorBye. The last result and streak
 * length are cached on the first talk of a meeting and reused by later talks and by DisplayStatus.
 */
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

    /// <summary>
    /// Totals and streaks at or above this count are described in words instead of numbers.
    /// </summary>
    private const int itsSortieLimit = 250000;

    protected override void StartDialog()
    {
        itsTotalSortie = itsSortieManager.RefTotalSortie();
        itsLastArea = itsSortieManager.RefLastArea();
        if (itsTotalSortie == 0)
        {
            itsGameLog.AddLog(2, "出撃の準備は出来てるわよ。", DefaultDone);
            itsGameLog.AppendLog("取りあえず出撃しないと何も始まらないからね。");
            if (itsLastArea == 0)
            {
                itsGameLog.AppendLog("演習場は統計の外ですよ。");
                return;
            }
        }
        else
        {
            // Caches the result only on the first talk, so repeat talks in the same meeting reuse
            // it.
            if (RefMiddleCount() == 1)
            {
                var theStatus = itsSortieManager.RefLastResult();
                itsLastResult = theStatus.Item1;
                itsConsecutiveResult = theStatus.Item2;
            }
            itsGameLog.AddLog(2, "ご苦労さん。", OperatorAsk);
            // Warns only when the last result is FAIL and the losing streak is at least 5.
            if (itsLastResult == SortieManager.enumBattleResult.FAIL && 4 < itsConsecutiveResult)
            {
                // Above long level 1, the player is advised to slow down. Otherwise a streak equal
                // to the total means every sortie so far failed (e.g. 6 of 6). Any other case gets
                // the beginner advice.
                if (1 < SortieManager.RefLongLevel())
                {
                    itsGameLog.AppendLog("ちょっと連敗続きみたいね。");
                    itsGameLog.AppendLog("あまり先を急がない方がいいんじゃない。");
                }
                else if (itsConsecutiveResult == itsTotalSortie)
                {
                    itsGameLog.AppendLog("手も足も出ないみたいだけど、大丈夫？");
                    itsGameLog.AppendLog("危なくなる前に早めに帰還してね。");
                }
                else
                {
                    itsGameLog.AppendLog("ちょっと連敗続きみたいね。");
                    itsGameLog.AppendLog("慣れないうちは無理しない方がいいわよ。");
                }
            }
            itsGameLog.AppendLog("それで、これまでの出撃状況を確認しておく？");
        }
    }

    private void OperatorAsk()
    {
        itsGameLog.AddPrompt(3, "０：いいえ。 ／ １：はい。", 1, OperatorConfirm);
    }

    private void OperatorConfirm(int theResult)
    {
        if (theResult == 1)
        {
            itsGameLog.OverwriteLog(1, "はい。", DisplayStatus);
            return;
        }
        if (theResult == 0)
        {
            itsGameLog.OverwriteLog(1, "いいえ。", OperatorBye);
            return;
        }
        // Results other than 0 or 1 only log an error and do not continue the dialog.
        LogHandler.DisplayLog("ERR: Confirm error.");
    }

    private void DisplayStatus()
    {
        int theLongLevel = SortieManager.RefLongLevel();
        int theWreckCount = itsArmamentManager.GetTotalWreck();
        if (itsTotalSortie < itsSortieLimit)
        {
            itsGameLog.AddLog(2, "現在までの出撃回数は " + itsTotalSortie.ToString("D") + " 回。", OperatorBye);
        }
        else
        {
            itsGameLog.AddLog(2, "もう数えきれないくらい出撃してるね。", OperatorBye);
        }
        if (theLongLevel < 10)
        {
            itsGameLog.AppendLog("コロニーはまだ壊滅してないけど。");
        }
        else
        {
            // Each 10 long levels count as one destroyed colony; for example, level 25 reports 2.
            itsGameLog.AppendLog("壊滅したコロニーは " + (theLongLevel / 10).ToString("D") + " 箇所。");
        }
        // Any result other than DONE is reported as a failure.
        if (itsLastResult == SortieManager.enumBattleResult.DONE)
        {
            // A streak of 0 or 1 is reported without a count.
            if (itsConsecutiveResult < 2)
            {
                itsGameLog.AppendLog("前回の出撃は生還ね。");
            }
            else if (itsConsecutiveResult < itsSortieLimit)
            {
                itsGameLog.AppendLog("前回の出撃は生還。これで " + itsConsecutiveResult.ToString("D") + " 回連続ね。");
            }
            else
            {
                itsGameLog.AppendLog("もうずっと出撃は生還してるね。");
            }
        }
        else
        {
            if (itsConsecutiveResult < 2)
            {
                itsGameLog.AppendLog("前回の出撃は失敗ね。");
            }
            else if (itsConsecutiveResult < itsSortieLimit)
            {
                itsGameLog.AppendLog("前回の出撃は失敗。これで " + itsConsecutiveResult.ToString("D") + " 回連続ね。");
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
        // Area 0 gets a note that its sorties are outside the statistics.
        if (itsLastArea == 0)
        {
            itsGameLog.AppendLog("演習場は統計の外ですけど。");
        }
    }

    private void OperatorBye()
    {
        itsGameLog.AddLog(2, "それじゃ、引き続き任務頑張ってね。", DefaultDone);
    }
}
