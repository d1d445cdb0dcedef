/*
 * Rotates left while the camera is under 50 units and idles otherwise. It toggles its armament by
 * target distance with a gap between the on and off thresholds. It unlocks its warhead the first
 * time the target comes within 50, and LifeCritical fires the warhead with 0.05.
 */
using UnityEngine;

/// <summary>雜魚のコントローラの追記(AI強化用)</summary>
public class EnemyM10Controller : EnemyController
{
    /// <summary>
    /// Mirrors the last SwitchArmament value, so the switch is only called when the state changes.
    /// </summary>
    private bool itsHotflailFlag;
    private bool itsWarheadFlag;

    /// <summary>敵メインモーション(AI・アクション含む)</summary>
    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        float itsDistanceToTarget = theTargetInfo.itsDistanceToTarget;
        float itsCameraDistance = theTargetInfo.itsCameraDistance;

        if (itsCameraDistance < 50f)
        {
            itsNavigator.TurnLeft();
        }
        else
        {
            itsNavigator.GoIdle();
        }

        if (itsHotflailFlag)
        {
            // Armament goes on below 70 and off above 80; between 70 and 80 the state holds, so a
            // target near one edge doesn't flip it every call.
            if (80f < itsDistanceToTarget)
            {
                itsHotflailFlag = false;
                itsArmSwitcher.SwitchArmament(false);
            }
        }
        else
        {
            if (itsDistanceToTarget < 70f)
            {
                itsHotflailFlag = true;
                itsArmSwitcher.SwitchArmament(true);
            }
        }

        // Runs once, because the flag is never cleared.
        if ((itsWarheadFlag == false) && (itsDistanceToTarget < 50f))
        {
            itsWarheadFlag = true;
            UnlockWarhead();
        }
    }

    /// <summary>別パートからのコール</summary>
    private void LifeCritical()
    {
        FireWarhead(0.05f);
    }

    /// <returns>敵固有のID</returns>
    public override int RefEnemyId()
    {
        return 10;
    }
}
