/*
 * Holds a spectre obstacle with no thrust, spinning at rotate setting -1.
 */
using UnityEngine;

/// <summary>
/// 障害物 スペクター用
/// </summary>
public class ObstacleSpectreController : ObstacleController
{
    protected override void SetupObstacle()
    {
        itsThrustMotor.SetThrust(0.0f);
        itsThrustMotor.SetRotate(-1.0f);
    }
}
