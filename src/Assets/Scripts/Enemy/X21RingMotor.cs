using UnityEngine;

/// <summary>
/// 駆動制御 X21リング用
/// </summary>
public class X21RingMotor : EnemyMotor
{
    Vector3     itsEuler = Vector3.zero;              // 姿勢角

    Transform   itsRingTransform = null;              // コアTransform

    /// <summary>
    /// Counts down from 360. At 72 degrees per second one revolution takes 5 seconds.
    /// </summary>
    float itsAngle = 360.0f;                            // 姿勢角

    protected override void SetupMotor()
    {
        itsRingTransform = transform.Find("X21").Find("Joint").Find("X21Ring");
    }

    protected override void MoveMotor(bool theActiveFlag)
    {
        // Calculate offset angle by time of frame interval
        itsAngle -= Time.deltaTime * 72.0f;

        // For looping processing
        if (itsAngle < 0.0f)
        {
            if (theActiveFlag)
            {
                itsAngle += 360.0f;
            }
            else
            {
                // Parks at 360, which is the same pose as zero. The countdown then restarts from a
                // full turn.
                itsAngle = 360.0f;
                StopMove();
            }
        }

        // Apply angle to transform
        itsEuler.z = itsAngle;
        itsRingTransform.localEulerAngles = itsEuler;
    }
}
