public class EnemyX48Controller : EnemyController
{
    private EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.SHOOTING2;

    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetHeading, float itsAngleOff) theTargetInfo)
    {
        (float angle, float distance, float direction, float network) = theTargetInfo;

        if (distance < 150)
        {
            itsNavigator.MoveDirection(angle, distance, direction, itsAttackMode);

            if (distance < 25)
                itsGunner.FireDirection(angle, distance, direction);

            itsNavigator.MoveDirection(angle, distance, direction, itsAttackMode);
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
        return 48;
    }
}
