/*
 * Controls a body carrying a detachable head child. With the head attached, it faces and moves
 * toward the target within 100 units, and beyond that rotates right if the camera is within 150 or
 * else idles. When the target is under 28 units and within 5 degrees of its heading, it undocks
 * the head and spawns a release effect. Once the head reference is gone, it idles and unlocks its
 * own warhead once. LifeCritical fires the warhead with 0.05.
 */
using UnityEngine;

/// <summary>雜魚のコントローラの追記(AI強化用)</summary>
public class EnemyM29aController : EnemyController
{
    [SerializeField]
    private GameObject itsReleaseEffect;
    private readonly EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.FACE;
    /// <summary>
    /// The head object, cleared on release.
    /// </summary>
    private GameObject itsHead;
    private bool itsHeadLostFlag;

    /// <summary>敵スタートモーション(AI・アクション含む)</summary>
    protected override void StartControl()
    {
        itsHead = itsTransform.Find("EnemyM29b").gameObject;
    }

    /// <summary>敵メインモーション(AI・アクション含む)</summary>
    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        float itsRelativeHeading = theTargetInfo.itsRelativeHeading;
        float itsDistanceToTarget = theTargetInfo.itsDistanceToTarget;
        float itsTargetSpeed = theTargetInfo.itsTargetSpeed;
        float itsCameraDistance = theTargetInfo.itsCameraDistance;

        // Unity's implicit bool test is false for null or destroyed objects, so a head lost by
        // release or destruction both lead to the else branch.
        if (itsHead)
        {
            if (itsDistanceToTarget < 100f)
            {
                itsNavigator.MoveDirection(itsRelativeHeading, itsDistanceToTarget, itsTargetSpeed, itsAttackMode);
                if (itsDistanceToTarget < 28f && Mathf.Abs(itsRelativeHeading) < 5f)
                {
                    ReleaseHead();
                }
            }
            else
            {
                if (itsCameraDistance < 150f)
                {
                    itsNavigator.TurnRight();
                }
                else
                {
                    itsNavigator.GoIdle();
                }
            }
        }
        else
        {
            itsNavigator.GoIdle();
            if (itsHeadLostFlag == false)
            {
                itsHeadLostFlag = true;
                UnlockWarhead();
            }
        }
    }

    /// <summary>ヘッドを切り離す処理</summary>
    private void ReleaseHead()
    {
        itsHead.GetComponent<DockingController>().DockOff();
        // Clearing the reference sends the next call into the headless branch, which unlocks the
        // warhead.
        itsHead = null;
        // The effect appears 0.85 units along the body's local up axis, using the body's rotation.
        Instantiate(itsReleaseEffect, itsTransform.TransformPoint(Vector3.up * 0.85f), itsTransform.rotation);
    }

    /// <summary>別パートからのコール</summary>
    private void LifeCritical()
    {
        FireWarhead(0.05f);
    }

    /// <returns>敵固有のID</returns>
    public override int RefEnemyId()
    {
        return 29;
    }
}
