using UnityEngine;

/// <summary>
/// 駆動制御 X48茎用
/// </summary>
public class X48StemMotor : EnemyMotor
{
    Vector3     itsEuler = Vector3.zero;              // 姿勢角

    Transform   itsStemTransform = null;              // コアTransform

    float itsAngle = 0.0f;                              // 姿勢角

    protected override void SetupMotor()
    {
        itsStemTransform = transform.Find("X48").Find("Joint").Find("X48Stem");
    }

    protected override void MoveMotor(bool theActiveFlag)
    {
        // Calculate offset angle by time of frame interval
        itsAngle += Time.deltaTime * 360.0f;

        // For looping processing
        if (360.0f < itsAngle)
        {
            if (theActiveFlag)
            {
                itsAngle -= 360.0f;
            }
            else
            {
                // Out of sight the stem snaps back to zero at the end of a turn, and the motor
                // stops.
                itsAngle = 0.0f;
                StopMove();
            }
        }

        // Apply angle to transform
        itsEuler.z = itsAngle;
        itsStemTransform.localEulerAngles = itsEuler;
    }
}
