/*
 * Rotates eight G12 dome parts together about local Z at 180 degrees per second, one turn every
 * two seconds, driven by the EnemyMotor base. Each frame the single shared angle is written to
 * every dome. Out of sight, the next full turn resets the angle to zero and calls StopMove, so all
 * domes stop at rest.
 */
using UnityEngine;

/// <summary>
/// 駆動制御 G12ドーム用
/// </summary>
public class G12DomeMotor : EnemyMotor
{
    Transform[] itsDomeTransform = new Transform[8];    // コアTransform

    Vector3     itsEuler = Vector3.zero;                // 姿勢角

    float itsAngle = 0.0f;                              // 姿勢角

    protected override void SetupMotor()
    {
        Transform a_tf_Main = transform.Find("G12a");
        itsDomeTransform[0] = a_tf_Main.Find("Joint1").Find("G12Dome1");
        itsDomeTransform[1] = a_tf_Main.Find("Joint2").Find("G12Dome2");
        itsDomeTransform[2] = a_tf_Main.Find("Joint3").Find("G12Dome3");
        itsDomeTransform[3] = a_tf_Main.Find("Joint4").Find("G12Dome4");
        itsDomeTransform[4] = a_tf_Main.Find("Joint5").Find("G12Dome5");
        itsDomeTransform[5] = a_tf_Main.Find("Joint6").Find("G12Dome6");
        itsDomeTransform[6] = a_tf_Main.Find("Joint7").Find("G12Dome7");
        itsDomeTransform[7] = a_tf_Main.Find("Joint8").Find("G12Dome8");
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
        itsEuler.z = itsAngle;

        // All eight share one Euler vector, so the domes always show the same angle.
        foreach (Transform a_tf_Obj in itsDomeTransform)
        {
            a_tf_Obj.localEulerAngles = itsEuler;
        }
    }
}
