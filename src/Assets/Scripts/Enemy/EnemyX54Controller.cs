public class EnemyX54Controller : EnemyController
{
    private bool itsArmActiveFlag;

    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetHeading, float itsAngleOff) theTargetInfo)
    {
        (_, _, _, float network) = theTargetInfo;

        if (network < 350)
        {
            if (network < 50)
                itsNavigator.TurnLeft();
            else
                itsNavigator.GoIdle();
            if (!itsArmActiveFlag)
            {
                itsArmActiveFlag = true;
                itsArmSwitcher.SwitchArmament(true);
            }
        }
        else
        {
            itsNavigator.GoIdle();
            if (itsArmActiveFlag)
            {
                itsArmActiveFlag = false;
                itsArmSwitcher.SwitchArmament(false);
            }
        }
    }

    public override int RefEnemyId()
    {
        return 54;
    }
}
