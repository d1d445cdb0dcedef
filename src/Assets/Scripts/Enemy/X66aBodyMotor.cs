using UnityEngine;

/// <summary>
/// 駆動制御 X66a本体用
/// </summary>
public class X66aBodyMotor : EnemyMotor
{
    Vector3     itsEuler = Vector3.zero;              // 姿勢角

    Transform   itsCoreTransform = null;              // コアTransform

    float itsAngle = 0.0f;                              // 姿勢角

    protected override void SetupMotor()
    {
        itsCoreTransform = transform.Find("X66a").Find("Joint").Find("X66Core");
    }

    protected override void MoveMotor(bool theActiveFlag)
    {
        // Calculate offset angle by time of frame interval
        itsAngle -= Time.deltaTime * 30.0f;

        // For looping processing
        if (itsAngle < 0.0f)
        {
            if (theActiveFlag)
            {
                itsAngle += 360.0f;
            }
            else
            {
                // Out of sight the core parks at zero when the countdown passes zero.
                itsAngle = 0.0f;
                StopMove();
            }
        }

        // Apply angle to transform
        itsEuler.z = itsAngle;
        itsCoreTransform.localEulerAngles = itsEuler;
    }
}
