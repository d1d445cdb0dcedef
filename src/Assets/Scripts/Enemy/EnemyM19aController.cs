/*
 * Controls a cluster parent with six child bombs. At start it makes each child's collider skip the
 * parent and its ring neighbour, registers ChildLost as each child's loss callback, and enters
 * ACTIVE. While ACTIVE and within 45 of the camera, it rotates left until the target is within 28,
 * then switches to RELEASE. Losing a child, or LifeCritical, also triggers RELEASE. RELEASE calls
 * SelfDestroy(true) once and ends in OVER.
 */
using UnityEngine;

/// <summary>雜魚のコントローラの追記(AI強化用)</summary>
public class EnemyM19aController : EnemyController
{
    private enum enumClusterPhase
    {
        INIT,
        ACTIVE,
        RELEASE,
        OVER
    }

    /// <summary>
    /// INIT until StartControl runs; only ACTIVE accepts release triggers, so later triggers are
    /// ignored.
    /// </summary>
    private enumClusterPhase itsClusterPhase;

    /// <summary>敵スタートモーション(AI・アクション含む)</summary>
    protected override void StartControl()
    {
        Collider itsParentBody = itsTransform.Find("M19").GetComponent<Collider>();
        Collider[] itsM19bBodies = new Collider[6];
        Transform itsM19b;

        for (int i = 0; i < 6; i++)
        {
            itsM19b = itsTransform.Find("EnemyM19b" + (i + 1).ToString("D1"));
            // Each child invokes this callback from its LifeEnding, so losing any one child
            // releases the whole cluster.
            itsM19b.GetComponent<EnemyM19bController>().SetDelegate(ChildLost);
            itsM19bBodies[i] = itsM19b.Find("M19").GetComponent<Collider>();
        }
        for (int i = 0; i < 6; i++)
        {
            Physics.IgnoreCollision(itsM19bBodies[i], itsParentBody);
            // Only neighbours ignore each other, wrapping from 6 to 1; children that aren't
            // adjacent can still collide.
            Physics.IgnoreCollision(itsM19bBodies[i], itsM19bBodies[(i + 1) % 6]);
        }

        itsClusterPhase = enumClusterPhase.ACTIVE;
        itsArmSwitcher.SwitchArmament(true);
    }

    /// <summary>敵メインモーション(AI・アクション含む)</summary>
    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        float itsDistanceToTarget = theTargetInfo.itsDistanceToTarget;
        float itsCameraDistance = theTargetInfo.itsCameraDistance;

        // Beyond 45 from the camera, or outside ACTIVE, the navigator isn't called at all.
        if ((itsClusterPhase == enumClusterPhase.ACTIVE) && (itsCameraDistance < 45f))
        {
            if (itsDistanceToTarget < 28f)
            {
                itsClusterPhase = enumClusterPhase.RELEASE;
            }
            else
            {
                itsNavigator.TurnLeft();
            }
        }

        // Checked after the approach test, so a release set in this call, or earlier by ChildLost
        // or LifeCritical, is acted on now.
        if (itsClusterPhase == enumClusterPhase.RELEASE)
        {
            GetComponent<LifeManager>().SelfDestroy(true);
            // OVER makes the destroy run only once.
            itsClusterPhase = enumClusterPhase.OVER;
        }
    }

    /// <summary>別パートからのコール</summary>
    private void ChildLost()
    {
        if (itsClusterPhase == enumClusterPhase.ACTIVE)
        {
            itsClusterPhase = enumClusterPhase.RELEASE;
        }
    }

    /// <summary>別パートからのコール</summary>
    private void LifeCritical()
    {
        if (itsClusterPhase == enumClusterPhase.ACTIVE)
        {
            itsClusterPhase = enumClusterPhase.RELEASE;
        }
    }

    /// <returns>敵固有のID</returns>
    public override int RefEnemyId()
    {
        return 19;
    }
}
