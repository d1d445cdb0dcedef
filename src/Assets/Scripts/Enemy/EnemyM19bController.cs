/*
 * Controls one cluster child bomb. It idles while docked and wakes when DockingAction(false)
 * arrives. Once it faces within 75 degrees of the target, or after a 0.5 second wait, it chases in
 * NORMAL mode and unlocks its warhead once within 8 units. When it ends, LifeEnding calls the
 * callback set by SetDelegate so the parent can react. StartControl must set STANDBY first,
 * because DockingAction only wakes the bomb from that phase.
 */
using System;
using UnityEngine;

/// <summary>雜魚のコントローラの追記(AI強化用)</summary>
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
    /// <summary>
    /// Set by the parent through SetDelegate; if no one registers, it stays null and LifeEnding
    /// skips the call.
    /// </summary>
    private Action itsChildLostSignal;
    /// <summary>
    /// Time.time deadline for WAKEUP, set in DockingAction.
    /// </summary>
    float itsWaitTime;
    private enumClusterBombPhase itsBombPhase;

    /// <summary>敵スタートモーション(AI・アクション含む)</summary>
    protected override void StartControl()
    {
        itsBombPhase = enumClusterBombPhase.STANDBY;
    }

    /// <summary>敵メインモーション(AI・アクション含む)</summary>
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
                // Example: undocked at t=10, so the wait ends at 10.5; a heading of 80 degrees
                // waits until then, while 30 degrees goes ACTIVE at once.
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
                    // UNLOCK keeps chasing but stops UnlockWarhead from running more than once.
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

    /// <summary>別パーツからのコール</summary>
    private void DockingAction(bool theStatus)
    {
        // An undock before StartControl, or a second undock, is ignored.
        if ((!theStatus) && (itsBombPhase == enumClusterBombPhase.STANDBY))
        {
            itsBombPhase = enumClusterBombPhase.WAKEUP;
            itsWaitTime = Time.time + 0.5f;
        }
    }

    /// <summary>敵の消滅イベント(後始末含む)</summary>
    private void LifeEnding()
    {
        if (itsChildLostSignal != null)
        {
            itsChildLostSignal();
        }
    }

    /// <summary>別パートからのコール</summary>
    public void SetDelegate(Action theChildLostSignal)
    {
        // Replaces any earlier callback rather than adding to it.
        itsChildLostSignal = theChildLostSignal;
    }

    /// <returns>敵固有のID</returns>
    public override int RefEnemyId()
    {
        return 19;
    }
}
