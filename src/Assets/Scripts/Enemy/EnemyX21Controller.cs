/*
 * Makes the body and ring colliders skip each other, then after a 5 second start delay cycles the
 * armament. It switches the armament on and polls every 0.5 seconds while it reports active. After
 * the armament turns off, it waits 1 second before switching it on again. It rotates left while
 * the camera is under 45 units, and idles otherwise.
 */
using UnityEngine;

/// <summary>雜魚のコントローラの追記</summary>
public class EnemyX21Controller : EnemyController
{
    /// <summary>
    /// Infinite until StartControl runs, so no cycle starts before then.
    /// </summary>
    private float itsHoldTime = Mathf.Infinity;
    private bool itsShieldActiveFlag;

    /// <summary>敵スタートモーション(AI・アクション含む)</summary>
    protected override void StartControl()
    {
        Collider itsX21Body = itsTransform.Find("X21").Find("X21Body").GetComponent<Collider>();
        Collider itsX21Ring = itsTransform.Find("X21").Find("Joint").Find("X21Ring").GetComponent<Collider>();
        Physics.IgnoreCollision(itsX21Body, itsX21Ring);
        itsHoldTime = Time.time + 5f;
    }

    /// <summary>敵メインモーション(AI・アクション含む)</summary>
    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        float itsCameraDistance = theTargetInfo.itsCameraDistance;

        if (itsCameraDistance < 45f)
        {

            itsNavigator.TurnLeft();
        }
        else
        {

            itsNavigator.GoIdle();
        }
        // Example: started at t=0, the armament switches on at 5; if the status reads off at the
        // poll at 8, the next switch-on comes on the first call after 9.
        if (itsHoldTime < Time.time)
        {
            if (itsShieldActiveFlag)
            {
                if (itsArmSwitcher.GetArmamentStatus())
                {
                    itsHoldTime = Time.time + 0.5f;
                }
                else
                {
                    itsShieldActiveFlag = false;
                    itsHoldTime = Time.time + 1f;
                }
            }
            else
            {
                itsArmSwitcher.SwitchArmament(true);
                itsShieldActiveFlag = true;
                itsHoldTime = Time.time + 0.5f;
            }
        }
    }

    /// <returns>敵固有のID</returns>
    public override int RefEnemyId()
    {
        return 21;
    }
}
