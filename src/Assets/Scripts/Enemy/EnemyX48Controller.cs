/// <summary>
/// Closes on the target in SHOOTING2 mode while it is within 150 units and fires once it is within
/// 25. Farther away it prowls when itsProwlRange is zero or more, and otherwise roams free.
/// LifeCritical swaps the stored attack mode for ESCAPE, so every later approach call passes ESCAPE
/// instead.
/// </summary>
public class EnemyX48Controller : EnemyController
{
    private EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.SHOOTING2;

    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        (float angle, float distance, float speed, float cameraDistance) = theTargetInfo;

        if (distance < 150)
        {
            itsNavigator.MoveDirection(angle, distance, speed, itsAttackMode);

            if (distance < 25)
                itsGunner.FireDirection(angle, distance, speed);

            itsNavigator.MoveDirection(angle, distance, speed, itsAttackMode);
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
