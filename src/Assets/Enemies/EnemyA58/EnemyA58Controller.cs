/*
 * Runs a small phase machine for enemy 58 on top of the range logic. Within 300 units the phase
 * goes from INIT to ATTACK on the first step, from ATTACK to ESCAPE when the target closes under
 * 15, and from ESCAPE back to ATTACK beyond 50; the matching mode goes to MoveDirection, and the
 * enemy fires under 30 in every phase. Out of range, ESCAPE reverts to ATTACK before prowling or
 * going free.
 */
using UnityEngine;

public class EnemyA58Controller : EnemyController
{
    private enum enumA58AttackPhase
    {
        INIT, ATTACK, ESCAPE, CRITICAL
    }

    private EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.SHOOTING2;

    /// <summary>
    /// Starts as INIT, the enum's default value.
    /// </summary>
    private enumA58AttackPhase itsAttackPhase;

    protected override void MainControl((float, float, float, float) theTargetInfo)
    {
        var (theStateTheta, theStateDistance, theTargetSpeed, _) = theTargetInfo;
        if (theStateDistance < 300f)
        {
            // CRITICAL has no case, so once LifeCritical sets it, phase and NORMAL mode stay put.
            // The gap between 15 and 50 stops flipping on every step; at 30 units, for example,
            // either phase holds.
            switch (itsAttackPhase)
            {
                case enumA58AttackPhase.ATTACK:
                    if (theStateDistance < 15f)
                    {
                        itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.ESCAPE;
                        itsAttackPhase = enumA58AttackPhase.ESCAPE;
                    }
                    break;
                case enumA58AttackPhase.ESCAPE:
                    if (50f < theStateDistance)
                    {
                        itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.SHOOTING2;
                        itsAttackPhase = enumA58AttackPhase.ATTACK;
                    }
                    break;

                case enumA58AttackPhase.INIT:
                    itsAttackPhase = enumA58AttackPhase.ATTACK;
                    break;
            }

            itsNavigator.MoveDirection(theStateTheta, theStateDistance, theTargetSpeed, itsAttackMode);

            if (theStateDistance < 30f)
            {
                itsGunner.FireDirection(theStateTheta, theStateDistance, theTargetSpeed);
            }
        }
        else
        {
            if (itsAttackPhase == enumA58AttackPhase.ESCAPE)
            {
                itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.SHOOTING2;
                itsAttackPhase = enumA58AttackPhase.ATTACK;
            }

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

    private void LifeCritical()
    {
        itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.NORMAL;
        itsAttackPhase = enumA58AttackPhase.CRITICAL;
    }

    public override int RefEnemyId() => 58;
}
