/*
 * Chases the target within 300 units in SHOOTING2 mode and fires when it is closer than 25,
 * otherwise prowls or roams freely. At start it sets its RadarBlip child to HALF mode.
 * LifeCritical switches the mode to ESCAPE, and nothing here switches it back.
 */
using UnityEngine;

/// <summary>雜魚のコントローラの追記(AI強化用)</summary>
public class EnemyF52Controller : EnemyController
{
    /// <summary>
    /// Read by MoveDirection on each chasing call; only LifeCritical changes it.
    /// </summary>
    private EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.SHOOTING2;

    /// <summary>敵スタートモーション(AI・アクション含む)</summary>
    protected override void StartControl()
    {
        // Needs a child named RadarBlip with a RadarBlipMotor; if Find returns null, this line
        // throws.
        itsTransform.Find("RadarBlip").GetComponent<RadarBlipMotor>().SetMode(RadarBlipMotor.enumRadarBlipMode.HALF);
    }

    /// <summary>敵メインモーション(AI・アクション含む)</summary>
    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        float itsRelativeHeading = theTargetInfo.itsRelativeHeading;
        float itsDistanceToTarget = theTargetInfo.itsDistanceToTarget;
        float itsTargetSpeed = theTargetInfo.itsTargetSpeed;

        if (itsDistanceToTarget < 300f)
        {
            itsNavigator.MoveDirection(itsRelativeHeading, itsDistanceToTarget, itsTargetSpeed, itsAttackMode);
            if (itsDistanceToTarget < 25f)
            {
                itsGunner.FireDirection(itsRelativeHeading, itsDistanceToTarget, itsTargetSpeed);
            }
        }
        else
        {
            // A negative itsProwlRange selects GoFree instead of ProwlAround.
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

    /// <summary>別パートからのコール</summary>
    private void LifeCritical()
    {
        // Once set, ESCAPE stays for the rest of this enemy's life.
        itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.ESCAPE;
    }

    /// <returns>敵固有のID</returns>
    public override int RefEnemyId()
    {
        return 52;
    }
}
