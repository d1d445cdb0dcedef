/*
 * Spins two D46 blades in opposite directions about their local Z axis. The EnemyMotor base calls
 * SetupMotor once to find them and calls MoveMotor each frame while motion is enabled. Past a full
 * turn the angle wraps while in sight; out of sight it snaps to zero and asks the base to stop, so
 * the blades park at rest.
 */
using UnityEngine;

/// <summary>
/// 駆動制御 D46ブレード用
/// </summary>
public class D46BladeMotor : EnemyMotor
{
    /// <summary>
    /// 360 / 4 = 90 degrees per second, so one full turn takes four seconds.
    /// </summary>
    readonly float itsTurnSpeed = 360.0f / 4.0f;        // 1秒間の最高回転速度

    Transform itsBladeTransform1 = null;            // コアTransform
    Transform itsBladeTransform2 = null;            // コアTransform

    Vector3   itsEuler1 = Vector3.zero;             // 姿勢角
    Vector3   itsEuler2 = Vector3.zero;             // 姿勢角

    float     itsAngle = 0.0f;                      // 姿勢角

    protected override void SetupMotor()
    {
        Transform a_tf_Main = transform.Find("D46");
        itsBladeTransform1 = a_tf_Main.Find("Joint1").Find("D46Blade1");
        itsBladeTransform2 = a_tf_Main.Find("Joint2").Find("D46Blade2");
    }

    protected override void MoveMotor(bool theActiveFlag)
    {
        // Calculate offset angle by time of frame interval
        itsAngle += Time.deltaTime * itsTurnSpeed;

        // For looping processing
        if (360.0f < itsAngle)
        {
            if (theActiveFlag)
            {
                itsAngle -= 360.0f;
            }
            else
            {
                itsAngle = 0.0f;
                StopMove();
            }
        }

        // Apply angle to transform
        itsEuler1.z = itsAngle;
        itsBladeTransform1.localEulerAngles = itsEuler1;

        itsEuler2.z = -itsAngle;
        itsBladeTransform2.localEulerAngles = itsEuler2;
    }
}
