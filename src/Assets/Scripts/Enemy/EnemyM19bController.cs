using System;
using UnityEngine;

/// <returns>雜魚のコントローラの追記(AI強化用)</returns>
public class EnemyM19bController : EnemyController
{
    private enum enumClusterBombPhase
    {
        INIT,
        STANDBY,
        WAKEUP,
        ACTIVE,
        UNLOCK
    }

    private readonly EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.NORMAL;
    private Action itsChildLostSignal;
    float itsWaitTime;
    private enumClusterBombPhase itsBombPhase;

    /// <returns>敵スタートモーション(AI・アクション含む)</returns>
    protected override void StartControl()
    {
        itsBombPhase = enumClusterBombPhase.STANDBY;
    }

    /// <returns>敵メインモーション(AI・アクション含む)</returns>
    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        float itsRelativeHeading = theTargetInfo.itsRelativeHeading;
        float itsDistanceToTarget = theTargetInfo.itsDistanceToTarget;
        float itsTargetSpeed = theTargetInfo.itsTargetSpeed;

        switch (itsBombPhase)
        {
            case enumClusterBombPhase.STANDBY:
                itsNavigator.GoIdle();
                break;
            case enumClusterBombPhase.WAKEUP:
                itsNavigator.GoFree();
                if (Mathf.Abs(itsRelativeHeading) < 75f)
                {
                    itsBombPhase = enumClusterBombPhase.ACTIVE;
                }
                else
                {
                    if (itsWaitTime < Time.time)
                    {
                        itsBombPhase = enumClusterBombPhase.ACTIVE;
                    }
                }
                break;
            case enumClusterBombPhase.ACTIVE:
                itsNavigator.MoveDirection(itsRelativeHeading, itsDistanceToTarget, itsTargetSpeed, itsAttackMode);
                if (itsDistanceToTarget < 8f)
                {
                    itsBombPhase = enumClusterBombPhase.UNLOCK;
                    UnlockWarhead();
                }
                break;
            case enumClusterBombPhase.UNLOCK:
                itsNavigator.MoveDirection(itsRelativeHeading, itsDistanceToTarget, itsTargetSpeed, itsAttackMode);
                break;
            default:
                break;
        }
    }

    /// <returns>別パーツからのコール</returns>
    private void DockingAction(bool theStatus)
    {
        if ((!theStatus) && (itsBombPhase == enumClusterBombPhase.STANDBY))
        {
            itsBombPhase = enumClusterBombPhase.WAKEUP;
            itsWaitTime = Time.time + 0.5f;
        }
    }

    /// <returns>敵の消滅イベント(後始末含む)</returns>
    private void LifeEnding()
    {
        if (itsChildLostSignal != null)
        {
            itsChildLostSignal();
        }
    }

    /// <returns>別パートからのコール</returns>
    public void SetDelegate(Action theChildLostSignal)
    {
        itsChildLostSignal = theChildLostSignal;
    }

    /// <returns>敵固有のID</returns>
    public override int RefEnemyId()
    {
        return 19;
    }
}
