/// <summary>
/// Approaches in FACE mode while the target is within 100 units and fires once it is within 60.
/// Otherwise it turns right when the camera is within 50, and idles beyond that. LifeCritical fires
/// its warhead with an argument of 0.05.
/// </summary>
public class EnemyX86Controller : EnemyController
{
    private static readonly EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.FACE;

    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        (float angle, float distance, float speed, float cameraDistance) = theTargetInfo;

        if (distance < 100)
        {
            itsNavigator.MoveDirection(angle, distance, speed, itsAttackMode);

            if (distance < 60)
                itsGunner.FireDirection(angle, distance, speed);
        }
        else if (cameraDistance < 50)
            itsNavigator.TurnRight();
        else
            itsNavigator.GoIdle();
    }

    private void LifeCritical()
    {
        FireWarhead(0.05F);
    }

    public override int RefEnemyId()
    {
        return 86;
    }
}
