/*
 * Faces and moves toward the target within 50 units. Otherwise it rotates right while the camera
 * is within 300 and idles further off. Armament goes on at start, and LifeCritical fires the
 * warhead with 0.05.
 */
using UnityEngine;

/// <summary>雜魚のコントローラの追記(AI強化用)</summary>
public class EnemyM14Controller : EnemyController
{
    /// <summary>
    /// Static readonly FACE mode, shared by every instance.
    /// </summary>
    private static readonly EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.FACE;

    /// <summary>敵スタートモーション(AI・アクション含む)</summary>
    protected override void StartControl()
    {
        itsArmSwitcher.SwitchArmament(true);
    }

    /// <summary>敵メインモーション(AI・アクション含む)</summary>
    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        float itsRelativeHeading = theTargetInfo.itsRelativeHeading;
        float itsDistanceToTarget = theTargetInfo.itsDistanceToTarget;
        float itsTargetSpeed = theTargetInfo.itsTargetSpeed;
        // Target distance decides pursuit; camera distance only chooses between turning and idling
        // once the target is 50 or more away.
        float itsCameraDistance = theTargetInfo.itsCameraDistance;

        if (itsDistanceToTarget < 50f)
        {

            itsNavigator.MoveDirection(itsRelativeHeading, itsDistanceToTarget, itsTargetSpeed, itsAttackMode);
        }
        else
        {
            if (itsCameraDistance < 300f)
            {

                itsNavigator.TurnRight();
            }
            else
            {

                itsNavigator.GoIdle();
            }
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
        return 14;
    }
}
