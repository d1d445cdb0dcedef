using UnityEngine;

/// <returns>雜魚のコントローラの追記</returns>
public class EnemyM55Controller : EnemyController
{
    /// <returns>敵スタートモーション(AI・アクション含む)</returns>
    protected override void StartControl()
    {
        itsArmSwitcher.SwitchArmament(true);
    }

    /// <returns>敵メインモーション(AI・アクション含む)</returns>
    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        float itsCameraDistance = theTargetInfo.itsCameraDistance;

        if (itsCameraDistance < 45f)
        {
            itsNavigator.TurnLeft();
        }
        else
        {
            itsNavigator.GoIdle();
        }
    }

    /// <returns>別パートからのコール</returns>
    private void LifeCritical()
    {
        FireWarhead(0.05f);
    }

    /// <returns>敵固有のID</returns>
    public override int RefEnemyId()
    {
        return 55;
    }
}
