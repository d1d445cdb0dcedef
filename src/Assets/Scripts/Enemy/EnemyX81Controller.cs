/*
 * Runs repeated attack passes while the target is within 300 units. It flies by until within 35,
 * switches to ESCAPE for 0.3 s, roams FREE for 3 s, and then starts another fly-by. Each phase
 * change sets the navigation mode and a deadline in itsPhaseLimit. MoveDirection runs after the
 * switch, so a new mode applies on the same call. Out of range, the cycle resets to STANDBY and
 * the enemy prowls or roams.
 */
using UnityEngine;

public class EnemyX81Controller : EnemyController
{
    private enum enumX81AttackPhase
    {
        INIT,
        STANDBY,
        APPLOACH,
        CLOSE,
        LEAVE
    }

    private EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.FLYBY;
    private enumX81AttackPhase itsAttackPhase;
    /// <summary>
    /// This is the deadline for CLOSE and LEAVE; it is infinite in phases that end on distance
    /// rather than time.
    /// </summary>
    private float itsPhaseLimit = float.PositiveInfinity;

    protected override void StartControl()
    {
        itsAttackPhase = enumX81AttackPhase.STANDBY;
    }

    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        (float angle, float distance, float speed, _) = theTargetInfo;

        if (distance < 300)
        {
            switch (itsAttackPhase)
            {
                // STANDBY only primes the cycle and moves to APPLOACH at once.
                case enumX81AttackPhase.STANDBY:
                    itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.FLYBY;
                    itsAttackPhase = enumX81AttackPhase.APPLOACH;
                    itsPhaseLimit = float.PositiveInfinity;
                    break;
                case enumX81AttackPhase.APPLOACH:
                    // For example, closing to 34 units at time t gives ESCAPE until t + 0.3, then
                    // FREE until about t + 3.3, then a new fly-by.
                    if (distance < 35)
                    {
                        itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.ESCAPE;
                        itsAttackPhase = enumX81AttackPhase.CLOSE;
                        itsPhaseLimit = Time.time + 0.3F;
                    }
                    break;
                case enumX81AttackPhase.CLOSE:
                    if (itsPhaseLimit < Time.time)
                    {
                        itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.FREE;
                        itsAttackPhase = enumX81AttackPhase.LEAVE;
                        itsPhaseLimit = Time.time + 3;
                    }
                    break;
                case enumX81AttackPhase.LEAVE:
                    if (itsPhaseLimit < Time.time)
                    {
                        itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.FLYBY;
                        itsAttackPhase = enumX81AttackPhase.APPLOACH;
                        itsPhaseLimit = float.PositiveInfinity;
                    }
                    break;
            }

            itsNavigator.MoveDirection(angle, distance, speed, itsAttackMode);

            // Firing within 50 does not depend on the phase.
            if (distance < 50)
                itsGunner.FireDirection(angle, distance, speed);
        }
        else
        {
            // This relies on declaration order: APPLOACH, CLOSE and LEAVE sort after STANDBY and
            // get reset, while INIT is left alone.
            if (enumX81AttackPhase.STANDBY < itsAttackPhase)
            {
                itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.FREE;
                itsAttackPhase = enumX81AttackPhase.STANDBY;
                itsPhaseLimit = float.PositiveInfinity;
            }

            if (0 <= itsProwlRange)
                itsNavigator.ProwlAround();
            else
                itsNavigator.GoFree();
        }
    }

    public override int RefEnemyId()
    {
        return 81;
    }
}
