/*
 * Spins an X99 wheel at a steady 45 degrees per second in world terms, even while its joint turns.
 * Each frame compares the joint's world Z angle with the previous frame's and cancels that change
 * in the wheel's local angle.
 */
using UnityEngine;

/// <summary>
/// 駆動制御 X99車輪用
/// </summary>
public class X99RimMotor : EnemyMotor
{
    Vector3     itsEuler = Vector3.zero;              // 姿勢角

    Transform   itsJointTransform = null;             // コアTransform
    Transform   itsRimTransform = null;               // コアTransform

    float itsJointEulerZ = 0.0f;                        // 関節の姿勢角

    float itsAngle = 0.0f;                              // 車輪姿勢角

    protected override void SetupMotor()
    {
        itsJointTransform = transform.Find("X99").Find("Joint");
        itsRimTransform = itsJointTransform.Find("X99Wheel");

        itsJointEulerZ = itsJointTransform.eulerAngles.z;
    }

    protected override void MoveMotor(bool theActiveFlag)
    {
        float a_fl_JointEulerZ = itsJointTransform.eulerAngles.z;

        // Calculate offset angle by time of frame interval
        itsAngle -= Time.deltaTime * 45.0f - (itsJointEulerZ - a_fl_JointEulerZ);

        // For looping processing
        if (itsAngle < 0.0f)
        {
            if (theActiveFlag)
            {
                itsAngle += 360.0f;
            }
            else
            {
                itsAngle = 0.0f;
                StopMove();
            }
        }
        if (360.0f <= itsAngle)
        {
            itsAngle -= 360.0f;
        }

        // Apply angle to transform
        itsEuler.z = itsAngle;
        itsRimTransform.localEulerAngles = itsEuler;

        itsJointEulerZ = a_fl_JointEulerZ;
    }
}
