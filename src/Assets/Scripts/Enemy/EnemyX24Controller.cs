using UnityEngine;

/// <returns>雜魚のコントローラの追記</returns>
public class EnemyX24Controller : EnemyController
{
    readonly private EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.FACE;

    /// <returns>敵メインモーション(AI・アクション含む)</returns>
    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetHeading, float itsAngleOff) theTargetInfo)
    {
        float itsRelativeHeading = theTargetInfo.itsRelativeHeading;
        float itsDistanceToTarget = theTargetInfo.itsDistanceToTarget;
        float itsTargetHeading = theTargetInfo.itsTargetHeading;

        if (itsDistanceToTarget < 300f)
        {
            itsNavigator.MoveDirection(itsRelativeHeading, itsDistanceToTarget, itsTargetHeading, itsAttackMode);
        }
        else
        {
            itsNavigator.TurnLeft();
        }
        if (itsDistanceToTarget < 150f)
        {
            itsGunner.FireDirection(itsRelativeHeading, itsDistanceToTarget, itsTargetHeading);
        }
    }

    /// <returns>敵固有のID</returns>
    public override int RefEnemyId()
    {
        return 24;
    }
}
