/*
 * Holds the run counters: clear count, short level, current and last area, total sorties, area
 * wrecks, last result and streak. Counting methods increment or add up to caps (clears 4050,
 * sorties 260000, short level 10, area wrecks 15) and return the new value. Setters clamp their
 * input into the same ranges. SaveStatus and LoadStatus stream all eight fields in one fixed order
 * with matching width arguments, so a change to one needs the same change at the same place in the
 * other.
 */
using UnityEngine;

public class GameStatusSortie : GameStatus
{

    private readonly int itsSortieLimit = 260000; // 間接: 出撃上限
    private readonly int itsClearLimit = 4050; // 間接: 開始可能レベル上限

    private int itsClearCount; // クリア回数
    private int itsShortLevel; // 一時軍レベル
    private int itsCurrentArea; // 現在エリア
    private int itsTotalSortie; // 総出撃回数
    private int itsAreaWreck; // エリア撃破数
    private int itsLastArea; // 前回エリア
    private int itsLastResult; // 前回出撃結果
    private int itsConsecutiveResult; // 連続結果

    public override void InitializeStatus()
    {
        itsClearCount = 0;
        // Short level and current area start at 1, and last area starts at 15.
        itsShortLevel = 1;
        itsCurrentArea = 1;
        itsTotalSortie = 0;
        itsAreaWreck = 0;
        itsLastArea = 15;
        itsLastResult = 0;
        itsConsecutiveResult = 0;
    }

    public override void LoadStatus()
    {
        itsClearCount = itsGetInt(12);
        itsShortLevel = itsGetInt(4);
        itsCurrentArea = itsGetInt(4);
        itsTotalSortie = itsGetInt(18);
        itsAreaWreck = itsGetInt(4);
        itsLastArea = itsGetInt(4);
        itsLastResult = itsGetInt(2);
        itsConsecutiveResult = itsGetInt(18);
    }

    public override bool SaveStatus()
    {
        bool isSaved = true;
        itsSetInt(itsClearCount, 12);
        itsSetInt(itsShortLevel, 4);
        itsSetInt(itsCurrentArea, 4);
        itsSetInt(itsTotalSortie, 18);
        itsSetInt(itsAreaWreck, 4);
        itsSetInt(itsLastArea, 4);
        itsSetInt(itsLastResult, 2);
        itsSetInt(itsConsecutiveResult, 18);
        return isSaved;
    }

    public int GameClear()
    {
        // Stops at itsClearLimit and returns the unchanged count once that cap is reached.
        if (itsClearCount < itsClearLimit)
        {
            itsClearCount++;
            itsUpdateMark();
        }
        return itsClearCount;
    }

    public void SetClearCount(int theValue)
    {
        itsClearCount = Mathf.Clamp(theValue, 0, itsClearLimit);
        itsUpdateMark();
    }

    public int AreaClear()
    {
        LogHandler.DisplayLog("AreaClear " + itsShortLevel);
        // Steps the short level up by one, stopping at 10.
        if (itsShortLevel < 10)
        {
            itsShortLevel++;
            itsUpdateMark();
        }
        return itsShortLevel;
    }

    public int ResetShortLevel()
    {
        itsShortLevel = 1;
        itsUpdateMark();
        return itsShortLevel;
    }

    public void SetShortLevel(int theValue)
    {
        itsShortLevel = Mathf.Clamp(theValue, 1, 10);
        itsUpdateMark();
    }

    public int CountSortie()
    {
        if (itsTotalSortie < itsSortieLimit)
        {
            itsTotalSortie++;
            itsUpdateMark();
        }
        return itsTotalSortie;
    }

    public void SetTotalSortie(int theValue)
    {
        itsTotalSortie = Mathf.Clamp(theValue, 0, itsSortieLimit);
        itsUpdateMark();
    }

    public int CountAreaWreck(int theValue)
    {
        LogHandler.DisplayLog("CountAreaWreck " + theValue);
        // Adds theValue and caps the total at 15, so 12 plus 5 gives 15; a negative value is not
        // floored here.
        itsAreaWreck = Mathf.Min((itsAreaWreck + theValue), 15);
        itsUpdateMark();
        return itsAreaWreck;
    }

    public int ClearAreaWreck()
    {
        LogHandler.DisplayLog("ClearAreaWreck");
        itsAreaWreck = 0;
        itsUpdateMark();
        return itsAreaWreck;
    }

    public void SetAreaWreck(int theValue)
    {
        itsAreaWreck = Mathf.Clamp(theValue, 0, 15);
        itsUpdateMark();
    }

    public int SetCurrentArea(int theValue)
    {
        // The upper bound is the short level, at most 9; for example, short level 3 with value 7
        // gives 3, so the short level must be set before the area.
        itsCurrentArea = Mathf.Clamp(theValue, 0, Mathf.Min(itsShortLevel, 9));
        itsUpdateMark();
        return itsCurrentArea;
    }

    public void SetLastArea(int theValue)
    {
        itsLastArea = Mathf.Clamp(theValue, 0, 9);
        itsUpdateMark();
    }

    public void SetLastResult(int theValue)
    {
        // The result is kept in 0–2.
        itsLastResult = Mathf.Clamp(theValue, 0, 2);
        itsUpdateMark();
    }

    public void SetConsecutiveResult(int theValue)
    {
        // Caps only from above; a negative value is stored as given.
        itsConsecutiveResult = Mathf.Min(theValue, itsSortieLimit);
        itsUpdateMark();
    }

    public int GetClearCount()
    {
        return itsClearCount;
    }

    public int GetShortLevel()
    {
        return itsShortLevel;
    }

    public int GetCurrentArea()
    {
        return itsCurrentArea;
    }

    public int GetTotalSortie()
    {
        return itsTotalSortie;
    }

    public int GetAreaWreck()
    {
        return itsAreaWreck;
    }

    public int GetLastArea()
    {
        return itsLastArea;
    }

    public int GetLastResult()
    {
        return itsLastResult;
    }

    public int GetConsecutiveResult()
    {
        return itsConsecutiveResult;
    }
}
