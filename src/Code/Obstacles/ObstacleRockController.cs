/*
 * Stops a rock obstacle from thrusting and sets it spinning one way or the other with even odds.
 */
using UnityEngine;

/// <summary>
/// 障害物 岩石用
/// </summary>
public class ObstacleRockController : ObstacleController
{
    protected override void SetupObstacle()
    {
        itsThrustMotor.SetThrust(0.0f);
        itsThrustMotor.SetRotate(UnityEngine.Random.value < 0.5f ? -1.0f : 1.0f);
    }
}
