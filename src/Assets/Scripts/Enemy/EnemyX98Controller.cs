/*
 * Steers toward the target only when it is within 25 units. Otherwise it follows an object named
 * EnemyX99(Clone), turning right until one has been found. It fires whenever the target is within
 * 30. A coroutine started in StartControl fills itsX99.
 */
using System.Collections;
using UnityEngine;

public class EnemyX98Controller : EnemyController
{
    private readonly EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.FACE;

    private Transform itsX99;

    protected override void StartControl()
    {
        StartCoroutine(FindX99());
    }

    private IEnumerator FindX99()
    {
        // The search checks once per second, waits before the first check, and stops for good once
        // an object is found.
        while (itsX99 == null)
        {
            yield return new WaitForSeconds(1.0F);
            GameObject desireObj = GameObject.Find("EnemyX99(Clone)");
            if (desireObj)
                itsX99 = desireObj.transform;
        }
    }

    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        (float angle, float distance, float speed, _) = theTargetInfo;

        if (distance < 25)
            itsNavigator.MoveDirection(angle, distance, speed, itsAttackMode);
        else if (itsX99 != null)
        {
            // The followed object's position is taken into local space, keeping x and y. For a
            // local offset of (3, 4), the heading is about 36.9 degrees, positive because x is
            // positive, and the distance is 5.
            Vector2 x99Position = itsTransform.InverseTransformPoint(itsX99.position);
            float nextAngle = Vector2.Angle(x99Position, Vector2.up) * Mathf.Sign(x99Position.x);
            float nextDistance = x99Position.magnitude;
            itsNavigator.MoveDirection(nextAngle, nextDistance, 0, itsAttackMode);
        }
        else
            itsNavigator.TurnRight();

        if (distance < 30)
            itsGunner.FireDirection(angle, distance, speed);
    }

    public override int RefEnemyId()
    {
        return 98;
    }
}
