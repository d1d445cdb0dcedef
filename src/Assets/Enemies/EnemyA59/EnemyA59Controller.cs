using UnityEngine;

public class EnemyA59Controller : EnemyController
{
    private EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.NORMAL;

    protected override void MainControl((float, float, float, float) theTargetInfo)
    {
        var (theStateTheta, theStateDistance, theRelativeAngle, _) = theTargetInfo;
        if (theStateDistance < 300f)
        {
            itsNavigator.MoveDirection(theStateTheta, theStateDistance, theRelativeAngle, itsAttackMode);
            if (theStateDistance < 20f)
            {
                itsGunner.FireDirection(theStateTheta, theStateDistance, theRelativeAngle);
            }
        }
        else
        {
            if (0f <= itsProwlRange)
            {
                itsNavigator.ProwlAround();
            }
            else
            {
                itsNavigator.GoFree();
            }
        }
    }

    private void LifeCritical()
    {
        itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.ESCAPE;
    }

    public override int RefEnemyId() => 59;
}
