/// <summary>
/// Moves in SHOOTING2 mode while the target is within 300 units. Otherwise it patrols with argument
/// 1 when itsProwlRange is zero or more, and roams free if not. It switches its armament on below
/// 49.5 and off above 50.5. itsVenommistFlag holds the current state, so the one-unit band stops it
/// from toggling at the boundary.
/// </summary>
public class EnemyX93Controller : EnemyController
{
    private readonly EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.SHOOTING2;
    private bool itsVenommistFlag;

    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        (float angle, float distance, float speed, _) = theTargetInfo;

        if (distance < 300)
            itsNavigator.MoveDirection(angle, distance, speed, itsAttackMode);
        else if (0 <= itsProwlRange)
            itsNavigator.PatrolAround(1);
        else
            itsNavigator.GoFree();

        if (itsVenommistFlag)
        {
            if (50.5F < distance)
            {
                itsArmSwitcher.SwitchArmament(false);
                itsVenommistFlag = false;
            }
        }
        else if (distance < 49.5F)
        {
            itsArmSwitcher.SwitchArmament(true);
            itsVenommistFlag = true;
        }
    }

    public override int RefEnemyId()
    {
        return 93;
    }
}
