/*
 * Controls one docked part. While docked it holds still and fires at targets under 30 units. When
 * DockingAction(false) arrives it undocks, moves freely, and ends its own life after a random 0.1
 * to 0.6 seconds. StartControl must set ON before MainControl does anything, since INIT and OUT
 * fall through the switch.
 */
using System;
using UnityEngine;

/// <summary>雜魚のコントローラの追記</summary>
public class EnemyG12bController : EnemyController
{
    private enum enumG12bDockPhase
    {
        INIT,
        ON,
        OFF,
        OUT
    }

    /// <summary>
    /// Infinite until undocking, so the OFF check can't end the life early.
    /// </summary>
    private float itsLifeTime = float.PositiveInfinity;
    private enumG12bDockPhase itsDockPhase;

    /// <summary>敵スタートモーション(AI・アクション含む)</summary>
    protected override void StartControl()
    {
        itsDockPhase = enumG12bDockPhase.ON;
    }

    /// <summary>敵メインモーション(AI・アクション含む)</summary>
    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        float itsRelativeHeading = theTargetInfo.itsRelativeHeading;
        float itsDistanceToTarget = theTargetInfo.itsDistanceToTarget;
        float itsTargetSpeed = theTargetInfo.itsTargetSpeed;

        switch (itsDockPhase)
        {
            case enumG12bDockPhase.ON:
                itsNavigator.GoIdle();
                if (itsDistanceToTarget < 30f)
                {
                    itsGunner.FireDirection(itsRelativeHeading, itsDistanceToTarget, itsTargetSpeed);
                }
                break;
            case enumG12bDockPhase.OFF:
                itsNavigator.GoFree();
                // Example: undocked at t=50 with a draw of 0.3, the life ends on the first call
                // after t=50.3.
                if (itsLifeTime < Time.time)
                {
                    // Moving to OUT first means ForceEnding runs only once.
                    itsDockPhase = enumG12bDockPhase.OUT;
                    GetComponent<LifeManager>().ForceEnding();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>別パーツからのコール</summary>
    private void DockingAction(bool theStatus)
    {
        // A true status is ignored, and a repeated false call draws a fresh deadline.
        if (!theStatus)
        {
            itsDockPhase = enumG12bDockPhase.OFF;
            itsLifeTime = Time.time + UnityEngine.Random.Range(0.1f, 0.6f);
        }
    }

    /// <returns>敵固有のID</returns>
    public override int RefEnemyId()
    {
        return 12;
    }
}
