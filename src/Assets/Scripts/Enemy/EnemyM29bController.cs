using UnityEngine;

/// <returns>雜魚のコントローラの追記</returns>
public class EnemyM29bController : EnemyController
{
    private enum enumBarrelHeadPhase
    {
        INIT,
        STANDBY,
        WAKEUP,
        ACTIVE
    }

    private readonly EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.NORMAL;
    private float itsWaitTime;
    private enumBarrelHeadPhase itsHeadPhase;

    /// <returns>敵スタートモーション(AI・アクション含む)</returns>
    protected override void StartControl()
    {
        itsHeadPhase = enumBarrelHeadPhase.STANDBY;
    }

    /// <returns>敵メインモーション(AI・アクション含む)</returns>
    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        float itsRelativeHeading = theTargetInfo.itsRelativeHeading;
        float itsDistanceToTarget = theTargetInfo.itsDistanceToTarget;
        float itsTargetSpeed = theTargetInfo.itsTargetSpeed;

        switch (itsHeadPhase)
        {
            case enumBarrelHeadPhase.STANDBY:
                itsNavigator.GoIdle();
                break;
            case enumBarrelHeadPhase.WAKEUP:
                itsNavigator.GoFree();
                if (itsWaitTime < Time.time)
                {
                    itsHeadPhase = enumBarrelHeadPhase.ACTIVE;
                    UnlockWarhead();
                    itsArmSwitcher.SwitchArmament(true);
                }
                break;
            case enumBarrelHeadPhase.ACTIVE:
                itsNavigator.MoveDirection(itsRelativeHeading, itsDistanceToTarget, itsTargetSpeed, itsAttackMode);
                break;
            default:
                break;
        }
    }

    /// <returns>別パーツからのコール</returns>
    public void DockingAction(bool theStatus)
    {
        if ((!theStatus) && (itsHeadPhase == enumBarrelHeadPhase.STANDBY))
        {
            itsHeadPhase = enumBarrelHeadPhase.WAKEUP;
            itsWaitTime = Time.time + 0.2f;
        }
    }

    /// <returns>敵固有のID</returns>
    public override int RefEnemyId()
    {
        return 29;
    }
}
