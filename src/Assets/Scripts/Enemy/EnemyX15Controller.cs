using UnityEngine;

/// <returns>雜魚のコントローラの追記</returns>
public class EnemyX15Controller : EnemyController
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

        if (itsCameraDistance < 100f)
        {

            itsNavigator.TurnLeft();
        }
        else
        {

            itsNavigator.GoIdle();
        }
    }

    /// <returns>敵固有のID</returns>
    public override int RefEnemyId()
    {
        return 15;
    }
}
