/*
 * Runs an NPC's offer of help through a 0/1 prompt. A refusal increments Option1. An acceptance
 * calls AcceptWeakling, resets Option1 to 0, waits half a second, says goodbye and fires the
 * go-away delegate. StartDialog invokes the encounter delegate first, so TestStatus or
 * SetEncounterSignal must set it beforehand, and SetDelegate must be called before any acceptance.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class HelperDaemonDialog : NpcDialogManager
{
  private Action itsGoawaySignal;
  private Action itsEncounterSignal;

  /// <summary>
  /// Returns true only while Option1 is 0, that is, when no refusal has happened since the last
  /// acceptance.
  /// </summary>
  public bool TestStatus(Action theEncounterSignal)
  {
    itsEncounterSignal = theEncounterSignal;
    return GetOption1() == 0;
  }

  public void SetEncounterSignal(Action theEncounterSignal)
  {
    itsEncounterSignal = theEncounterSignal;
  }

  protected override void StartDialog()
  {
    itsEncounterSignal();
    // Any earlier refusal takes this first branch, even when the weakling count is already
    // nonzero.
    if (0 < GetOption1())
    {
      itsGameLog.AddLog(2, "どうだ、気は変わったか。", HelperAsk);
    }
    else if(0 < GetComponent<WeaklingHelper>().RefWeaklingCount())
    {
      itsGameLog.AddLog(2, "おい、また助けてやろうか。", HelperAsk);
      itsGameLog.AppendLog("もう軟弱者の看板は上がってるから、今更気にする事も無いだろう。");
      itsGameLog.AppendLog("さあ、どうする。");
    }
    else
    {
      itsGameLog.AddLog(2, "おい、困ってるなら助けてやってもいいぜ。", HelperAsk);
      itsGameLog.AppendLog("ちょっとだけ状況を進めて欲しくないか。");
      itsGameLog.AppendLog("代償として軟弱者の看板を背負う事になるが。");
      itsGameLog.AppendLog("さあ、どうする。");
    }
  }

  private void HelperAsk()
  {
    itsGameLog.AddPrompt(3, "０：自力で頑張ります。　／　１：助けて下さい。", 1, HelperConfirm);
  }

  private void HelperConfirm(int theResult)
  {
    if(theResult == 1)
    {
      itsGameLog.OverwriteLog(1, "助けて下さい。", HelperAccept);
    }
    else if(theResult == 0)
    {
      itsGameLog.OverwriteLog(1, "自力で頑張ります。", HelperReject);
    }
    else
    {
      LogHandler.DisplayLog("ERR: Confirm error.");
    }
  }

  private void HelperReject()
  {
    itsGameLog.AddLog(2, "そうか。", DefaultDone);

    SetOption1(GetOption1() + 1);
  }

  private void HelperAccept()
  {
    itsGameLog.AddLog(2, "では、承った。", HelperWait);

    GetComponent<WeaklingHelper>().AcceptWeakling();

    SetOption1(0);
  }

  private void HelperWait()
  {
    WaitTime(0.5f, HelperGoaway);
  }

  private void HelperGoaway()
  {
    itsGameLog.AddLog(2, "さらば。", DefaultDone);

    itsGoawaySignal();
  }

  public void SetDelegate(Action theGoawaySignal)
  {
    itsGoawaySignal = theGoawaySignal;
  }
}
