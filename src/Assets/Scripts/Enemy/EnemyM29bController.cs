/*
 * Controls the detachable head. It idles while docked. After DockingAction(false) it moves freely
 * for 0.2 seconds, then unlocks its warhead, turns its armament on, and chases in NORMAL mode.
 * StartControl must set STANDBY first, because the undock signal only acts from that phase.
 */
using UnityEngine;

/// <summary>雜魚のコントローラの追記</summary>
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
    /// <summary>
    /// Deadline for WAKEUP, set to 0.2 seconds after undocking.
    /// </summary>
    private float itsWaitTime;
    private enumBarrelHeadPhase itsHeadPhase;

    /// <summary>敵スタートモーション(AI・アクション含む)</summary>
    protected override void StartControl()
    {
        itsHeadPhase = enumBarrelHeadPhase.STANDBY;
    }

    /// <summary>敵メインモーション(AI・アクション含む)</summary>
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
                // Example: undocked at t=30, it goes ACTIVE on the first call after 30.2; the
                // unlock and armament switch run once, since ACTIVE never returns here.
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

    /// <summary>別パーツからのコール</summary>
    public void DockingAction(bool theStatus)
    {
        // A true status, or a repeat undock after waking, changes nothing.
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
