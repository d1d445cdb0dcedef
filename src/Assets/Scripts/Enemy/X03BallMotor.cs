/*
 * Spins three X03 ball parts together about local Y at 180 degrees per second, driven by the
 * EnemyMotor base. All three get the same angle each frame. After each full turn the angle wraps
 * while in sight; out of sight it resets to zero and StopMove is called, leaving the balls at
 * rest.
 */
using UnityEngine;

/// <summary>
/// 駆動制御 X03ボール用
/// </summary>
public class X03BallMotor : EnemyMotor
{
    Transform[] itsDomeTransform = new Transform[3];    // コアTransform

    Vector3     itsEuler = Vector3.zero;                // 姿勢角

    float itsAngle = 0.0f;                              // 姿勢角

    protected override void SetupMotor()
    {
        Transform a_tf_Main = transform.Find("X03");
        itsDomeTransform[0] = a_tf_Main.Find("Joint1").Find("X03Ball1");
        itsDomeTransform[1] = a_tf_Main.Find("Joint2").Find("X03Ball2");
        itsDomeTransform[2] = a_tf_Main.Find("Joint3").Find("X03Ball3");
    }

    protected override void MoveMotor(bool theActiveFlag)
    {
        // Calculate offset angle by time of frame interval
        itsAngle += Time.deltaTime * 180.0f;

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
        itsEuler.y = itsAngle;

        foreach (Transform a_tf_Obj in itsDomeTransform)
        {
            a_tf_Obj.localEulerAngles = itsEuler;
        }
    }
}
