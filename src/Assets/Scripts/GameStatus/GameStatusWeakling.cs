/// <summary>
/// Stores a weakling level and a running count, saved and loaded as two values in that order.
/// SaveStatus writes them, and returns true, only when either value is non-zero; otherwise it
/// writes nothing and returns false.
/// </summary>
public class GameStatusWeakling : GameStatus
{

    private int itsWeaklingLevel; // 未開発要誘発
    private int itsWeaklingCount; // 累計

    public override void InitializeStatus()
    {
        itsWeaklingLevel = 0;
        itsWeaklingCount = 0;
    }

    public override void LoadStatus()
    {
        itsWeaklingLevel = itsGetInt(3);
        itsWeaklingCount = itsGetInt(3);
    }

    public override bool SaveStatus()
    {
        bool isSaved = false;
        if ((0 < itsWeaklingLevel) || (0 < itsWeaklingCount))
        {
            itsSetInt(itsWeaklingLevel, 3);
            itsSetInt(itsWeaklingCount, 3);
            isSaved = true;
        }
        return isSaved;
    }

    public void SetAll(int theWeaklingLevel, int theWeaklingCount)
    {
        itsWeaklingLevel = theWeaklingLevel;
        itsWeaklingCount = theWeaklingCount;
        itsUpdateMark();
    }

    public void SetWeaklingLevel(int theValue)
    {
        itsWeaklingLevel = theValue;
        itsUpdateMark();
    }

    public int GetWeaklingLevel()
    {
        return itsWeaklingLevel;
    }

    public void CountWeakling()
    {
        // The count stops at 5, while SetAll and SetWeaklingLevel store their values without
        // limits.
        if (itsWeaklingCount < 5)
        {
            itsWeaklingCount++;
            itsUpdateMark();
        }
    }

    public int GetWeaklingCount()
    {
        return itsWeaklingCount;
    }
}
