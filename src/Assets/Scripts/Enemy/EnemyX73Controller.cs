/// <summary>
/// Approaches in SHOOTING2 mode while the target is within 200 units and fires once it is within
/// 30. Beyond 200 it prowls if itsProwlRange is zero or more, and otherwise roams free. It keeps no
/// state between calls.
/// </summary>
public class EnemyX73Controller : EnemyController
{
    private readonly EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.SHOOTING2;

    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        (float angle, float distance, float speed, _) = theTargetInfo;

        if (distance < 200)
        {
            itsNavigator.MoveDirection(angle, distance, speed, itsAttackMode);

            if (distance < 30)
                itsGunner.FireDirection(angle, distance, speed);
        }
        else if (0 <= itsProwlRange)
            itsNavigator.ProwlAround();
        else
            itsNavigator.GoFree();
    }

    public override int RefEnemyId()
    {
        return 73;
    }
}
