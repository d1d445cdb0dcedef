/// <summary>
/// Approaches in NORMAL mode within 300 units of the target and fires only within 20. Farther out
/// it prowls when itsProwlRange is zero or more, and otherwise roams. LifeCritical replaces the
/// stored mode with ESCAPE for all later approach calls.
/// </summary>
public class EnemyX87Controller : EnemyController
{
    private EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.NORMAL;

    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        (float angle, float distance, float speed, _) = theTargetInfo;

        if (distance < 300)
        {
            itsNavigator.MoveDirection(angle, distance, speed, itsAttackMode);

            if (distance < 20)
                itsGunner.FireDirection(angle, distance, speed);
        }
        else if (0 <= itsProwlRange)
            itsNavigator.ProwlAround();
        else
            itsNavigator.GoFree();
    }

    private void LifeCritical()
    {
        itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.ESCAPE;
    }

    public override int RefEnemyId()
    {
        return 87;
    }
}
