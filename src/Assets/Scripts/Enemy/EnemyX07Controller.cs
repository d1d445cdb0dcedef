/*
 * Runs an integer phase machine for a pursuer whose armament is on from start. Phase 0 prowls or
 * roams until the target is within 200, and phase 1 chases in NORMAL mode until within 10. Phase 2
 * keeps chasing for 8 seconds. Phase 3 uses ESCAPE for 2 seconds, then returns to 1, or to 0 if
 * the target is 300 or more away. LifeCritical jumps straight to phase 3 with NORMAL mode.
 */
using UnityEngine;

/// <summary>雜魚のコントローラの追記(AI強化用)</summary>
public class EnemyX07Controller : EnemyController
{
    private EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.NORMAL;
    /// <summary>
    /// Phase 0 prowls or roams; phases 1 to 3 call MoveDirection.
    /// </summary>
    private int itsAttackPhase;
    /// <summary>
    /// Time.time deadline for phases 2 and 3.
    /// </summary>
    private float itsTimeLimit;

    /// <summary>敵スタートモーション(AI・アクション含む)</summary>
    protected override void StartControl()
    {
        itsArmSwitcher.SwitchArmament(true);
    }

    /// <summary>敵メインモーション(AI・アクション含む)</summary>
    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        float itsRelativeHeading = theTargetInfo.itsRelativeHeading;
        float itsDistanceToTarget = theTargetInfo.itsDistanceToTarget;
        float itsTargetSpeed = theTargetInfo.itsTargetSpeed;

        switch (itsAttackPhase)
        {
            case 0:
                if (itsDistanceToTarget < 200f)
                {
                    itsAttackPhase = 1;
                }
                break;
            case 1:
                if (itsDistanceToTarget < 10f)
                {
                    itsAttackPhase = 2;
                    itsTimeLimit = Time.time + 8f;
                }
                break;
            case 2:
                if (itsTimeLimit < Time.time)
                {
                    itsAttackPhase = 3;
                    itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.ESCAPE;
                    itsTimeLimit = Time.time + 2f;
                }
                break;
            case 3:
                // Example: ESCAPE starts at t=40 with limit 42; after 42, a target at 150 restarts
                // the approach, while one at 320 sends the enemy back to roaming.
                if (itsTimeLimit < Time.time)
                {
                    itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.NORMAL;
                    if (itsDistanceToTarget < 300f)
                    {
                        itsAttackPhase = 1;
                    }
                    else
                    {
                        itsAttackPhase = 0;
                    }
                }
                break;
            default:
                break;
        }
        if (0 < itsAttackPhase)
        {
            itsNavigator.MoveDirection(itsRelativeHeading, itsDistanceToTarget, itsTargetSpeed, itsAttackMode);
        }
        else
        {
            if (0f <= itsProwlRange)
            {
                itsNavigator.ProwlAround();
            }
            else
            {
                itsNavigator.GoFree();
            }
        }
    }

    /// <summary>別パートからのコール</summary>
    private void LifeCritical()
    {
        itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.NORMAL;
        // Phase 3 keeps whatever deadline was last set, so if it has passed, the retreat ends on
        // the next call; the mode stays NORMAL throughout.
        itsAttackPhase = 3;
    }

    /// <returns>敵固有のID</returns>
    public override int RefEnemyId()
    {
        return 7;
    }
}
