/*
 * Drives the sortie menu. On open it records the last battle's outcome, may clear the current
 * area, and fills the console menu with the names of unlocked enemy fields; picking an entry sets
 * the current area.
 */
using UnityEngine;

public class SortieManagerM : SortieManager
{
    [SerializeField]
    private ConsoleMenu itsConsoleMenu;

    [SerializeField]
    private MailManager itsMailManager;

    protected override void SortieOpen()
    {
        enumBattleResult battleResult = RefBattleResult();
        // A DONE or FAIL result is recorded once and reset to NONE. The streak grows while the
        // result repeats and restarts at 1 when it changes, and sorties are counted only for areas
        // above 0.
        if (enumBattleResult.NONE < battleResult)
        {
            int currentArea = RefCurrentArea();
            SetLastArea(currentArea);
            SetBattleResult(enumBattleResult.NONE);
            if (0 < currentArea)
            {
                var (lastResult, consecutiveResult) = RefLastResult();
                if (battleResult == lastResult)
                {
                    consecutiveResult++;
                }
                else
                {
                    lastResult = battleResult;
                    consecutiveResult = 1;
                }

                SetLastResult(lastResult, consecutiveResult);
                CountSortie();
            }
        }

        // Area clear is tried once wrecks exceed a random 10–13, since the integer Range maximum
        // is exclusive; on success, mail numbered 200 plus the new level is sent.
        if (Random.Range(10, 14) < RefAreaWreck() && AreaClear())
        {
            itsMailManager.SendMail(RefShortLevel() + 200);
        }

        string[] fieldNames = new string[10];
        int shortLevel = RefShortLevel();
        for (int i = 0; i < 10; i++)
        {
            if (i <= shortLevel)
            {
                // Each unlocked field is added briefly just to read its name and then destroyed;
                // locked fields get an empty name.
                EnemyField enemyField = gameObject.AddComponent(itsEnemyField[i]) as EnemyField;
                fieldNames[i] = enemyField.GetFieldName();
                Destroy(enemyField);
            }
            else
            {
                fieldNames[i] = "";
            }
        }

        itsConsoleMenu.Setup(MenuSelected, fieldNames, RefCurrentArea());
        itsConsoleMenu.OpenMenu(true);
    }

    protected override void SortieClose()
    {
        itsConsoleMenu.CloseMenu();
    }

    public void BossWreck()
    {
        if (CountBossWreck())
        {
            LogHandler.DisplayLog("BossWreck");
            itsMailManager.SendMail(210);
        }
        else
        {
            LogHandler.DisplayLog("Invalid boss wreck.");
        }
    }

    private void MenuSelected(int theValue)
    {
        AudioClipPlayer1.PlaySelect();
        SetCurrentArea(theValue);
    }
}
