/*
 * Stores a single strategy level, saved and loaded as one value; SetStrategyLevel accepts any
 * integer without clamping and calls itsUpdateMark.
 */
using UnityEngine;

public class GameStatusStrategy : GameStatus
{

    private int itsStrategyLevel; // 戦略レベル

    public override void InitializeStatus()
    {
        itsStrategyLevel = 0;
    }

    public override void LoadStatus()
    {
        itsStrategyLevel = itsGetInt(4);
    }

    public override bool SaveStatus()
    {
        bool isSaved = true;
        itsSetInt(itsStrategyLevel, 4);
        return isSaved;
    }

    public void SetStrategyLevel(int theValue)
    {
        itsStrategyLevel = theValue;
        itsUpdateMark();
    }

    public int GetStrategyLevel()
    {
        return itsStrategyLevel;
    }
}
