/*
 * Controls a core with four attached pods. It approaches in LEFTS mode when the target is near,
 * switches an armament on and off with distance, and destroys itself the first time any pod
 * reports its loss. StartControl wires each pod's loss signal to ChildLost and sets up the
 * collision exclusions.
 */
using UnityEngine;

public class EnemyX70aController : EnemyController
{
    private static readonly EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.LEFTS;

    private bool itsChildLostFlag;
    private bool itsDarkFieldFlag;

    protected override void StartControl()
    {
        Collider parentCollider = itsTransform.Find("X70a").GetComponent<Collider>();
        Collider[] colliders = new Collider[4];
        Transform child;

        for (int i = 0; i < 4; i++)
        {
            child = itsTransform.Find("EnemyX70b" + (i + 1).ToString("D1"));
            child.GetComponent<EnemyX70bController>().SetDelegate(ChildLost);
            colliders[i] = child.Find("X70b").GetComponent<Collider>();
        }

        // Each pod ignores the core and the next pod in ring order (1-2, 2-3, 3-4, 4-1), while
        // opposite pods still collide with each other.
        for (int i = 0; i < 4; i++)
        {
            Physics.IgnoreCollision(colliders[i], parentCollider);
            Physics.IgnoreCollision(colliders[i], colliders[(i + 1) % 4]);
        }
    }

    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        (float angle, float distance, float speed, float cameraDistance) = theTargetInfo;

        if (distance < 150)
            itsNavigator.MoveDirection(angle, distance, speed, itsAttackMode);
        else if (cameraDistance < 320)
            itsNavigator.TurnLeft();
        else
            itsNavigator.GoIdle();

        // The armament turns on below 99 and off above 101, and the gap keeps it from toggling
        // every frame near 100.
        if (itsDarkFieldFlag)
        {
            if (101 < distance)
            {
                itsArmSwitcher.SwitchArmament(false);
                itsDarkFieldFlag = false;
            }
        }
        else if (distance < 99)
        {
            itsArmSwitcher.SwitchArmament(true);
            itsDarkFieldFlag = true;
        }
    }

    private void ChildLost()
    {
        // Once self-destruction has started, the flag makes later pod losses do nothing.
        if (!itsChildLostFlag)
        {
            itsChildLostFlag = true;
            GetComponent<LifeManager>().SelfDestroy(true);
        }
    }

    public override int RefEnemyId()
    {
        return 70;
    }
}
