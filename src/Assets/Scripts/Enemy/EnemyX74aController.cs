/*
 * Controls a body with two side units, EnemyX74bL and EnemyX74bR. It attacks in SHOOTING2 mode
 * when the target is near, and prowls or roams otherwise. StartControl only stops the body from
 * colliding with each side unit.
 */
using UnityEngine;

public class EnemyX74aController : EnemyController
{
    private readonly EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.SHOOTING2;

    protected override void StartControl()
    {
        Collider parentCollider = itsTransform.Find("X74a").GetComponent<Collider>();
        Collider colliderL = itsTransform.Find("EnemyX74bL").Find("X74b").GetComponent<Collider>();
        Collider colliderR = itsTransform.Find("EnemyX74bR").Find("X74b").GetComponent<Collider>();

        Physics.IgnoreCollision(parentCollider, colliderL);
        Physics.IgnoreCollision(parentCollider, colliderR);
    }

    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        (float angle, float distance, float speed, _) = theTargetInfo;

        // It attacks only while the target is within 300 and the navigator's prowl error is under
        // 0.9. If either test fails, it falls back to prowling when itsProwlRange is zero or more.
        // It fires within 50.
        if (distance < 300 && itsNavigator.GetProwlError() < 0.9F)
        {
            itsNavigator.MoveDirection(angle, distance, speed, itsAttackMode);

            if (distance < 50)
                itsGunner.FireDirection(angle, distance, speed);
        }
        else if (0 <= itsProwlRange)
            itsNavigator.ProwlAround();
        else
            itsNavigator.GoFree();
    }

    public override int RefEnemyId()
    {
        return 74;
    }
}
