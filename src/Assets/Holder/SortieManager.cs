/*
 * Mirrors the sortie section of the loaded save and exposes area and level progress to subclasses.
 * On GameStatusOpend it copies the section's values and calls SortieOpen, and GameStatusClosed
 * calls SortieClose. Setters write through to the section so the save sees every change. Short
 * level is progress within a run, and long level combines it with the clear count. The battle
 * result and both levels are static, so they are kept across scene loads.
 */
using System;
using UnityEngine;

public class SortieManager : MonoBehaviour
{
  public enum enumBattleResult
  {
    NONE = 0,
    DONE,
    FAIL
  }

  private GameStatusSortie itsGameStatus;

  private int itsClearCount;

  private int itsCurrentArea;

  private int itsTotalSortie;

  private int itsAreaWreck;

  private int itsLastArea;

  private enumBattleResult itsLastResult;

  private int itsConsecutiveResult;

  private static int itsShortLevel;

  private static int itsLongLevel;

  private static enumBattleResult itsBattleResult;

  /// <summary>
  /// Types of the ten enemy fields, indexed by area; the array is built once per run in Awake.
  /// </summary>
  protected static Type[] itsEnemyField;

  private void Awake()
  {
    if (itsEnemyField == null)
    {
      itsEnemyField = new Type[10]
      {
        typeof(EnemyField0),
        typeof(EnemyField1),
        typeof(EnemyField2),
        typeof(EnemyField3),
        typeof(EnemyField4),
        typeof(EnemyField5),
        typeof(EnemyField6),
        typeof(EnemyField7),
        typeof(EnemyField8),
        typeof(EnemyField9)
      };
    }
  }

  private void GameStatusOpend(GameStatusHolder theStatusHolder)
  {
    itsGameStatus = theStatusHolder.RefSortieStatus();
    itsClearCount = itsGameStatus.GetClearCount();
    itsCurrentArea = itsGameStatus.GetCurrentArea();
    itsTotalSortie = itsGameStatus.GetTotalSortie();
    itsAreaWreck = itsGameStatus.GetAreaWreck();
    itsLastArea = itsGameStatus.GetLastArea();
    itsLastResult = (enumBattleResult)itsGameStatus.GetLastResult();
    itsConsecutiveResult = itsGameStatus.GetConsecutiveResult();
    itsShortLevel = itsGameStatus.GetShortLevel();
    // For example, two clears at short level 4 give 24.
    itsLongLevel = itsClearCount * 10 + itsShortLevel;
    SortieOpen();
  }

  private void GameStatusClosed()
  {
    SortieClose();
  }

  protected virtual void SortieOpen()
  {
  }

  protected virtual void SortieClose()
  {
  }

  protected void SetCurrentArea(int theValue)
  {
    itsCurrentArea = theValue;
    itsGameStatus.SetCurrentArea(itsCurrentArea);
  }

  public void GameClear()
  {
    itsClearCount = itsGameStatus.GameClear();
    itsShortLevel = itsGameStatus.ResetShortLevel();
    itsCurrentArea = itsGameStatus.SetCurrentArea(1);
    itsAreaWreck = itsGameStatus.ClearAreaWreck();
    itsLongLevel = itsClearCount * 10 + itsShortLevel;
  }

  public void CountAreaWreck(int theWreckCount)
  {
    // Wrecks count only while fighting in the newest unlocked area, and only below area 9.
    if (itsCurrentArea == itsShortLevel && itsCurrentArea < 9)
    {
      itsAreaWreck = itsGameStatus.CountAreaWreck(theWreckCount);
      LogHandler.DisplayLog("AreaWreck " + itsAreaWreck);
    }
  }

  protected bool AreaClear()
  {
    int oldLevel = itsShortLevel;
    itsShortLevel = itsGameStatus.AreaClear();
    // Level and wreck count change only when the section actually advanced the level.
    if (itsShortLevel != oldLevel)
    {
      itsLongLevel = itsClearCount * 10 + itsShortLevel;
      itsAreaWreck = itsGameStatus.ClearAreaWreck();
      return true;
    }

    return false;
  }

  protected bool CountBossWreck()
  {
    // A boss counts only at short level 9 in area 9.
    if (itsShortLevel == 9 && itsCurrentArea == 9)
    {
      print("Boss");
      itsShortLevel = itsGameStatus.AreaClear();
      itsLongLevel = itsClearCount * 10 + itsShortLevel;
      itsAreaWreck = itsGameStatus.ClearAreaWreck();
      return true;
    }

    return false;
  }

  protected void CountSortie()
  {
    itsTotalSortie = itsGameStatus.CountSortie();
  }

  protected void SetLastArea(int theValue)
  {
    itsLastArea = theValue;
    itsGameStatus.SetLastArea(itsLastArea);
  }

  protected void SetLastResult(enumBattleResult theLastResult, int theConsecutiveResult)
  {
    itsLastResult = theLastResult;
    itsConsecutiveResult = theConsecutiveResult;
    itsGameStatus.SetLastResult((int)itsLastResult);
    itsGameStatus.SetConsecutiveResult(itsConsecutiveResult);
  }

  protected int RefCurrentArea()
  {
    return itsCurrentArea;
  }

  public static int RefLongLevel()
  {
    return itsLongLevel;
  }

  public static int RefShortLevel()
  {
    return itsShortLevel;
  }

  public int RefTotalSortie()
  {
    return itsTotalSortie;
  }

  public int RefLastArea()
  {
    return itsLastArea;
  }

  public int RefAreaWreck()
  {
    return itsAreaWreck;
  }

  public (enumBattleResult, int) RefLastResult()
  {
    return (itsLastResult, itsConsecutiveResult);
  }

  protected enumBattleResult RefBattleResult()
  {
    return itsBattleResult;
  }

  protected void SetBattleResult(enumBattleResult theResult)
  {
    itsBattleResult = theResult;
  }
}
