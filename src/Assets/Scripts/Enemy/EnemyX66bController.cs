/*
 * Aims a gun mount at the target within a limited arc around its starting facing. When the target
 * is out of reach or the mount is inactive, it swings back to a rest angle set half a turn from
 * that facing. Angles are local Z Euler values, wrapped to roughly -180..180 before they are
 * compared.
 */
using UnityEngine;

public class EnemyX66bController : EnemyController
{
    private Vector3 itsEuler;
    private float itsGunAngle;
    private float itsRestAngle;
    private bool itsActiveFlag;

    protected override void SetupEnemy()
    {
        itsEuler = itsTransform.localEulerAngles;
        itsGunAngle = itsEuler.z;
        // A starting z of 100 gives a rest angle of 280.
        itsRestAngle = (itsGunAngle + 180) % 360;
    }

    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        (float angle, float distance, float speed, _) = theTargetInfo;
        float workAngle = itsTransform.localEulerAngles.z;

        float gAngle = (-angle + workAngle + 180) % 360 - 180;
        // This is the target's offset from the starting facing (rest + 180). Tracking needs it
        // within 75 degrees, and firing needs it within 72.
        float aAngle = (gAngle - (itsRestAngle + 180) + 900) % 360 - 180;
        float guardAngle = itsRestAngle;
        if (itsActiveFlag)
        {
            if (distance < 52 && 10 < distance && Mathf.Abs(aAngle) <= 75)
                guardAngle = gAngle;
        }

        float gunwork = (guardAngle - workAngle + 540) % 360 - 180;
        if (0.01F < Mathf.Abs(gunwork))
        {
            // The mount turns at five times the remaining error per second, capped at 180. An
            // error of 30 turns 150 degrees per second, and an error of 50 turns 180.
            if (0.1F < Mathf.Abs(gunwork))
                itsGunAngle += Mathf.Clamp(gunwork * 5, -180, 180) * Time.deltaTime;
            else
                itsGunAngle = guardAngle;
            itsEuler.z = itsGunAngle;
            itsTransform.localEulerAngles = itsEuler;
        }

        // Firing depends only on the arc and not on itsActiveFlag.
        if (Mathf.Abs(aAngle) <= 72)
            itsGunner.FireDirection(angle, distance, speed);
    }

    public void SetActive(bool theValue)
    {
        itsActiveFlag = theValue;
    }

    public override int RefEnemyId()
    {
        return 66;
    }
}
