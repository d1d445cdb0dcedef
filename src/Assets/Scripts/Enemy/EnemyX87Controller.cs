public class EnemyX87Controller : EnemyController
{
    private EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.NORMAL;

    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetHeading, float itsAngleOff) theTargetInfo)
    {
        (float angle, float distance, float direction, _) = theTargetInfo;

        if (distance < 300)
        {
            itsNavigator.MoveDirection(angle, distance, direction, itsAttackMode);

            if (distance < 20)
                itsGunner.FireDirection(angle, distance, direction);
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
