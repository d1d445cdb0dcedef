/// <summary>
/// Keeps its armament on while the camera is within 350 units; in that range it turns left only
/// when the camera is within 50 and idles otherwise. Beyond 350 it idles with the armament off.
/// itsArmActiveFlag records the current state, so SwitchArmament is called only on a change and not
/// every frame.
/// </summary>
public class EnemyX54Controller : EnemyController
{
    private bool itsArmActiveFlag;

    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        (_, _, _, float cameraDistance) = theTargetInfo;

        if (cameraDistance < 350)
        {
            if (cameraDistance < 50)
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
