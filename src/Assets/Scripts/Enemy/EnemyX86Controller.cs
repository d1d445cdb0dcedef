public class EnemyX86Controller : EnemyController
{
    private static readonly EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.FACE;

    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetHeading, float itsAngleOff) theTargetInfo)
    {
        (float angle, float distance, float direction, float network) = theTargetInfo;

        if (distance < 100)
        {
            itsNavigator.MoveDirection(angle, distance, direction, itsAttackMode);

            if (distance < 60)
                itsGunner.FireDirection(angle, distance, direction);
        }
        else if (network < 50)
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
