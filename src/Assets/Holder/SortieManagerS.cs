/*
 * Opens a sortie by adding the enemy field component listed for the current area, giving it to the
 * EnemyMother on the same object and showing the field's name on both the console and the field
 * label.
 */
using UnityEngine;

public class SortieManagerS : SortieManager
{
    [SerializeField]
    private ConsoleManager2 itsConsole;

    [SerializeField]
    private FieldNameAction itsFieldName;

    protected override void SortieOpen()
    {
        EnemyField enemyField = gameObject.AddComponent(itsEnemyField[RefCurrentArea()]) as EnemyField;
        GetComponent<EnemyMother>().SetEnemyField(enemyField);
        string fieldName = enemyField.GetFieldName();
        itsConsole.SetAreaName(fieldName);
        itsFieldName.SetFieldName(fieldName);
    }

    protected override void SortieClose()
    {
        // A FAIL set by BattleFail stays; only a result still at NONE becomes DONE.
        if (RefBattleResult() == enumBattleResult.NONE)
        {
            SetBattleResult(enumBattleResult.DONE);
        }
    }

    public void BattleFail()
    {
        SetBattleResult(enumBattleResult.FAIL);
    }
}
