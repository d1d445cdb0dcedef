/*
 * Holds a target obstacle with no thrust, spinning at rotate setting 1.
 */
using UnityEngine;

/// <summary>
/// 障害物 標的用
/// </summary>
public class ObstacleTargetController : ObstacleController
{
    protected override void SetupObstacle()
    {
        itsThrustMotor.SetThrust(0.0f);
        itsThrustMotor.SetRotate(1.0f);
    }
}
