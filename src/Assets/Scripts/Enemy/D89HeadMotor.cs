/*
 * Turns a D89 head and bottom about their local Y axes through the EnemyMotor base. The bottom
 * follows the shared angle at 90 degrees per second, while the head turns four times as fast in
 * the other direction.
 */
using UnityEngine;

/// <summary>
/// 駆動制御 D89頭部用
/// </summary>
public class D89HeadMotor : EnemyMotor
{
    readonly float     itsTurnSpeed = 360.0f / 4.0f;        // 1秒間の最高回転速度

    Transform itsHeadTransform = null;            // コアTransform
    Transform itsBottomTransform = null;            // コアTransform

    Vector3   itsEuler1 = Vector3.zero;             // 姿勢角
    Vector3   itsEuler2 = Vector3.zero;             // 姿勢角

    float     itsAngle = 0.0f;                      // 姿勢角

    protected override void SetupMotor()
    {
        Transform a_tf_Main = transform.Find("D89");
        itsHeadTransform = a_tf_Main.Find("Joint1").Find("D89Head");
        itsBottomTransform = a_tf_Main.Find("Joint2").Find("D89Bottom");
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
        itsEuler1.y = itsAngle * -4.0f;
        itsHeadTransform.localEulerAngles = itsEuler1;

        itsEuler2.y = itsAngle;
        itsBottomTransform.localEulerAngles = itsEuler2;
    }
}
