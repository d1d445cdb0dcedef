/*
 * Drives one enemy's movement and firing from the target's relative heading, distance and speed,
 * using a small timed phase machine. Within 300 units the phase steps from INIT to STANDBY, then
 * to ATTACK once the target is closer than 45. Each time the ATTACK deadline passes, a target
 * inside 30 starts a one-second ESCAPE, and otherwise ATTACK is extended. The chosen navigate mode
 * goes to the navigator each call, and the gunner fires under 25. Beyond 300 the phase drops back
 * to STANDBY and the enemy prowls or roams freely depending on itsProwlRange.
 */
using System;
using UnityEngine;

/// <summary>雜魚のコントローラの追記(AI強化用)</summary>
public class EnemyF40Controller : EnemyController
{
    private enum enumF40AttackPhase
    {
        INIT,
        STANDBY,
        ATTACK,
        ESCAPE
    }

    /// <summary>
    /// Mode passed to MoveDirection. It starts as SHOOTING1, becomes ESCAPE and then SHOOTING2
    /// after the first escape, and goes back to SHOOTING1 only when the target moves beyond 300.
    /// </summary>
    private EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.SHOOTING1;
    /// <summary>
    /// Time.time deadline for the current phase; it is infinite until the first ATTACK sets it, so
    /// no deadline fires early.
    /// </summary>
    private float itsPhaseLimit = float.PositiveInfinity;
    private enumF40AttackPhase itsAttackPhase;

    /// <summary>敵メインモーション(AI・アクション含む)</summary>
    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        float itsRelativeHeading = theTargetInfo.itsRelativeHeading;
        float itsDistanceToTarget = theTargetInfo.itsDistanceToTarget;
        float itsTargetSpeed = theTargetInfo.itsTargetSpeed;

        if (itsDistanceToTarget < 300f)
        {
            switch (itsAttackPhase)//逃げたり攻撃したりの時間配分
            {
                case enumF40AttackPhase.ATTACK:
                    // Example: ATTACK entered at t=100 with limit 107; at t=107.1 a target at 20
                    // triggers ESCAPE until 108.1, while a target at 40 just extends ATTACK to
                    // 112.1.
                    if (itsPhaseLimit < Time.time)
                    {
                        if (itsDistanceToTarget < 30f)
                        {
                            itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.ESCAPE;
                            itsAttackPhase = enumF40AttackPhase.ESCAPE;
                            itsPhaseLimit = Time.time + 1f;
                        }
                        else
                        {
                            itsPhaseLimit = Time.time + 5f;
                        }
                    }
                    break;
                case enumF40AttackPhase.ESCAPE:
                    if (itsPhaseLimit < Time.time)
                    {
                        itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.SHOOTING2;
                        itsAttackPhase = enumF40AttackPhase.ATTACK;
                        // After each ESCAPE comes a 10 to 20 second ATTACK stint in SHOOTING2
                        // mode.
                        itsPhaseLimit = Time.time + UnityEngine.Random.Range(10f, 20f);
                    }
                    break;
                case enumF40AttackPhase.STANDBY:
                    if (itsDistanceToTarget < 45f)
                    {
                        itsAttackPhase = enumF40AttackPhase.ATTACK;
                        itsPhaseLimit = Time.time + UnityEngine.Random.Range(5f, 10f);
                    }
                    break;
                case enumF40AttackPhase.INIT:
                    // INIT lasts a single call; the 45 check starts on the next one.
                    itsAttackPhase = enumF40AttackPhase.STANDBY;
                    break;
                default:
                    break;
            }
            itsNavigator.MoveDirection(itsRelativeHeading, itsDistanceToTarget, itsTargetSpeed, itsAttackMode);
            if (itsDistanceToTarget < 25f)
            {
                itsGunner.FireDirection(itsRelativeHeading, itsDistanceToTarget, itsTargetSpeed);
            }
        }
        else
        {
            // Relies on the enum order INIT < STANDBY < ATTACK < ESCAPE, so only ATTACK and ESCAPE
            // are reset and INIT stays INIT.
            if (itsAttackPhase > enumF40AttackPhase.STANDBY)
            {
                itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.SHOOTING1;
                itsAttackPhase = enumF40AttackPhase.STANDBY;
            }
            // A negative itsProwlRange selects GoFree instead of ProwlAround.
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

    /// <returns>敵固有のID</returns>
    public override int RefEnemyId()
    {
        return 40;
    }
}
