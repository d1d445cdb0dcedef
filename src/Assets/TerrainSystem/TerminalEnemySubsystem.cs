/// <summary>
/// Lists the enemies in the catalog's occurrence list for the terminal. On open it counts entries
/// up to the first 127, with a cap of 100, and starts the cursor at 0. Each line shows the stored
/// id as two digits.
/// </summary>
public class TerminalEnemySubsystem : TerminalSubsystem
{
    private GameStatusCatalog itsCatalogStatus;
    private int itsEnemyCount;

    protected override int SubsystemOpen()
    {
        itsCatalogStatus = itsStatusHolder.RefCatalogStatus();
        itsEnemyCount = 0;
        while (itsEnemyCount < 100 && itsCatalogStatus.GetOccurrence(itsEnemyCount) != 127)
        {
            itsEnemyCount++;
        }
        return 0;
    }

    protected override int RefItemCount()
    {
        return itsEnemyCount;
    }

    protected override string GetItemText(int theIndex)
    {
        return "Enemy #" + itsCatalogStatus.GetOccurrence(theIndex).ToString("D2");
    }

    protected override string SelectItem(int theIndex)
    {
        return GetItemText(theIndex) + ": its wreck has been brought home.";
    }
}
