/*
 * Turns four X54 side parts together about local Y at 180 degrees per second through the
 * EnemyMotor base. The angle wraps every 90 degrees, or half a second, so it stays between 0 and
 * 90. Out of sight, the next wrap sets it to zero and calls StopMove, parking all four sides.
 */
using UnityEngine;

/// <summary>
/// 駆動制御 X54側面用
/// </summary>
public class X54SideMotor : EnemyMotor
{
    Transform[]   itsSideTransform = new Transform[4];  // コアTransform

    Vector3     itsEuler = Vector3.zero;                // 姿勢角

    float itsAngle = 0.0f;                              // 姿勢角

    protected override void SetupMotor()
    {
        Transform a_tf_Main = transform.Find("X54");
        itsSideTransform[0] = a_tf_Main.Find("Joint1").Find("X54Side1");
        itsSideTransform[1] = a_tf_Main.Find("Joint2").Find("X54Side2");
        itsSideTransform[2] = a_tf_Main.Find("Joint3").Find("X54Side3");
        itsSideTransform[3] = a_tf_Main.Find("Joint4").Find("X54Side4");
    }

    protected override void MoveMotor(bool theActiveFlag)
    {
        // Calculate offset angle by time of frame interval
        itsAngle += Time.deltaTime * 180.0f;

        // For looping processing
        if (90.0f < itsAngle)
        {
            if (theActiveFlag)
            {
                itsAngle -= 90.0f;
            }
            else
            {
                itsAngle = 0.0f;
                StopMove();
            }
        }

        // Apply angle to transform
        itsEuler.y = itsAngle;

        foreach (Transform a_tf_Obj in itsSideTransform)
        {
            a_tf_Obj.localEulerAngles = itsEuler;
        }
    }
}
