/// <summary>
/// Moves in NORMAL mode while the target is within 100 units. Otherwise it patrols with argument 1
/// when itsProwlRange is zero or more, and roams free if not. An armament turns on below 29.5 and
/// off above 30.5, with itsChaosfestFlag holding the state so the band prevents toggling.
/// LifeCritical unlocks its warhead.
/// </summary>
public class EnemyX99Controller : EnemyController
{
    private static readonly EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.NORMAL;

    private bool itsChaosfestFlag;

    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        (float angle, float distance, float speed, _) = theTargetInfo;

        if (distance < 100)
            itsNavigator.MoveDirection(angle, distance, speed, itsAttackMode);
        else if (0 <= itsProwlRange)
            itsNavigator.PatrolAround(1);
        else
            itsNavigator.GoFree();

        if (itsChaosfestFlag)
        {
            if (30.5F < distance)
            {
                itsArmSwitcher.SwitchArmament(false);
                itsChaosfestFlag = false;
            }
        }
        else if (distance < 29.5F)
        {
            itsArmSwitcher.SwitchArmament(true);
            itsChaosfestFlag = true;
        }
    }

    private void LifeCritical()
    {
        UnlockWarhead();
    }

    public override int RefEnemyId()
    {
        return 99;
    }
}
