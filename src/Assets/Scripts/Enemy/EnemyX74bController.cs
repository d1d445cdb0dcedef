/*
 * Controls a side turret that, while docked, swivels within a band around its starting heading to
 * track a near target and fires. After undocking it roams free until a random delay passes, then
 * forces its ending. Headings here are the negated local Z angle, wrapped to -180..180 by Repeat(x
 * + 540, 360) - 180.
 */
using System;
using UnityEngine;

public class EnemyX74bController : EnemyController
{
    private enum enumX74bDockPhase
    {
        INIT,
        ON,
        OFF,
        OUT
    }

    private float itsAngleMed;
    private float itsAngleMin;
    private float itsAngleMax;
    private float itsLifeTime = float.PositiveInfinity;
    private enumX74bDockPhase itsDockPhase;

    protected override void StartControl()
    {
        // itsAngleMed is the starting heading, and it is the centre of the tracking band.
        itsAngleMed = Mathf.Repeat(-itsTransform.localEulerAngles.z + 540, 360) - 180;
        itsAngleMin = itsAngleMed - 100;
        itsAngleMax = itsAngleMed + 100;
        itsDockPhase = enumX74bDockPhase.ON;
    }

    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        (float angle, float distance, float speed, _) = theTargetInfo;

        switch (itsDockPhase)
        {
            case enumX74bDockPhase.ON:
                itsNavigator.GoIdle();

                if (distance < 50)
                {
                    float ownAngle = Mathf.Repeat(-itsTransform.localEulerAngles.z + 540, 360) - 180;
                    // This is the target's bearing relative to the band centre. Beyond 120 either
                    // side the turret aims back at the centre; otherwise it aims at most 100 off
                    // it. With the centre at 0 and the turret's heading at 0, a bearing of 30
                    // gives a step of 30, 110 gives 100, and 150 gives 0.
                    float step = Mathf.Repeat(ownAngle + angle - itsAngleMed + 900, 360) - 180;
                    if (120 < Mathf.Abs(step))
                        step = 0;
                    else
                        step = Mathf.Clamp(step, -100, 100);
                    float turnAngle = Mathf.Repeat(itsAngleMed + step - ownAngle + 900, 360) - 180;

                    // Because the heading is negated Z, rotation uses -5 times the error, capped
                    // at 180 degrees per second. An error of 30 turns Z by -150 degrees per
                    // second.
                    itsTransform.Rotate(Vector3.forward * Mathf.Clamp(turnAngle * -5, -180, 180) * Time.deltaTime);

                    itsGunner.FireDirection(angle, distance, speed);
                }
                break;
            case enumX74bDockPhase.OFF:
                itsNavigator.GoFree();
                if (itsLifeTime < Time.time)
                {
                    itsDockPhase = enumX74bDockPhase.OUT;
                    GetComponent<LifeManager>().ForceEnding();
                }
                break;
        }
    }

    private void DockingAction(bool theStatus)
    {
        if (!theStatus)
        {
            itsDockPhase = enumX74bDockPhase.OFF;
            // The turret waits a random 0.2 to 0.5 s before ForceEnding.
            itsLifeTime = Time.time + UnityEngine.Random.Range(0.2F, 0.5F);
        }
    }

    private void LifeEnding()
    {
        // Ending asks the DockingController to undock.
        GetComponent<DockingController>().DockOff();
    }

    public override int RefEnemyId()
    {
        return 74;
    }
}
