/*
 * Chooses an NPC's dialog by RefMiddleCount. Counts 1 to 4 each have their own text, and any other
 * count, including 0, gets a fallback line. Every branch finishes through DefaultDone.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class WarehouseManDialog : NpcDialogManager
{
  protected override void StartDialog()
  {
    switch(RefMiddleCount())
    {
    case 1:
      itsGameLog.AddLog(2, "おやおや､こんな所に何の用だい。", DefaultDone);
      itsGameLog.AppendLog("ここは只の物置だから､大した物は無いよ。");
      break;
    case 2:
      itsGameLog.AddLog(2, "上で浚ってきたゴミの中で一寸面白そうな物を分けて放り込んであるだけで､", DefaultDone);
      itsGameLog.AppendLog("学術的な価値の無いガラクタばかりだ。");
      break;
    case 3:
      itsGameLog.AddLog(2, "それにしても､何でこんな物が流れて来るんだろうか。", DefaultDone);
      itsGameLog.AppendLog("まあ､人間が揚がる事だって有るんだから､これくらいでは驚かないけどね。");
      break;
    case 4:
      itsGameLog.AddLog(2, "さて､もう少し片付けたほうが良いかな。", DefaultDone);
      break;
    default:
      itsGameLog.AddLog(2, "見てるのは自由だけど､作業の邪魔はしないでね。", DefaultDone);
      break;
    }
  }
}
