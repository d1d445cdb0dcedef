/*
 * Keeps a sign obstacle near the point where it was set up, and lights its sub light only while
 * the player is near.
 */
using UnityEngine;

/// <summary>
/// 障害物 高速標識用
/// </summary>
public class ObstacleHsSignController : ObstacleController
{
    Light     itsSubLight = null;       // 補助灯参照

    Vector3   itsAnchorPoint;           // 停泊基準位置

    bool      itsInSightFlag = false;   // ロールアウト判定

    protected override void SetupObstacle()
    {
        itsSubLight = itsTransform.Find("RadarBlip").Find("SubLight").GetComponent<Light>();

        itsAnchorPoint = itsTransform.position;

        itsThrustMotor.SetThrust(0.0f);
        itsThrustMotor.SetRotate(1.0f);
    }

    private void Update()
    {
        Vector2 a_ve_Vector = itsAnchorPoint - itsTransform.position;

        float a_fl_Distance = PlayerDistanceOrigin2.GetDistance(itsTransform);

        // position control...
        if(0.1f < a_ve_Vector.magnitude)
        {
            // Applies a constant push of 5 toward the anchor whenever the drift exceeds 0.1 units,
            // ignoring z.
            itsThrustMotor.AddExternalForce(a_ve_Vector.normalized * 5.0f);
        }

        if (itsInSightFlag)
        {
            if (35.1f < a_fl_Distance)
            {
                itsSubLight.enabled = false;

                itsInSightFlag = false;
            }
        }
        else
        {
            // The 34.9 and 35.1 thresholds form a 0.2 band, so the light does not flicker when the
            // distance hovers near 35.
            if (a_fl_Distance < 34.9f)
            {
                itsSubLight.enabled = true;

                itsInSightFlag = true;
            }
        }
    }
}
