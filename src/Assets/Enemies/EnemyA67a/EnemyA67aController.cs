/*
 * Controls the body of enemy 67, which has two leg children running EnemyA67bController.
 * StartControl registers BodyImpact and BodyLost with both legs and turns off collisions between
 * the body and each leg. MainControl only steers and never fires while neither callback has
 * arrived; after the first one it asks LifeManager to destroy the object.
 */
using UnityEngine;

public class EnemyA67aController : EnemyController
{
    private bool itsImpactFlag = false;
    private bool itsBodyLostFlag = false;
    private bool itsBreakFlag = false;

    private static readonly EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.SHOOTING2;

    /// <summary>
    /// Needs children named EnemyA67bL, EnemyA67bR and A67a, each leg with its own A67b child;
    /// Transform.Find returns null for a missing name, and the chained calls then throw.
    /// </summary>
    protected override void StartControl()
    {
        Transform theLeftLeg = itsTransform.Find("EnemyA67bL");
        Transform theRightLeg = itsTransform.Find("EnemyA67bR");
        Collider theBodyCollider = itsTransform.Find("A67a").GetComponent<Collider>();

        theLeftLeg.GetComponent<EnemyA67bController>().SetDelegate(BodyImpact, BodyLost);
        theRightLeg.GetComponent<EnemyA67bController>().SetDelegate(BodyImpact, BodyLost);

        Physics.IgnoreCollision(theBodyCollider, theLeftLeg.Find("A67b").GetComponent<Collider>());
        Physics.IgnoreCollision(theBodyCollider, theRightLeg.Find("A67b").GetComponent<Collider>());
    }

    protected override void MainControl((float, float, float, float) theTargetInfo)
    {
        if (!itsImpactFlag && !itsBodyLostFlag)
        {
            var (theStateTheta, theStateDistance, theTargetSpeed, _) = theTargetInfo;
            if (theStateDistance < 300f)
            {
                itsNavigator.MoveDirection(theStateTheta, theStateDistance, theTargetSpeed, itsAttackMode);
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
        else
        {
            // Either flag ends the body; itsBreakFlag limits the SelfDestroy request to the first
            // step after a signal.
            if (!itsBreakFlag)
            {
                itsBreakFlag = true;
                GetComponent<LifeManager>().SelfDestroy(true);
            }
        }

    }

    private void BodyImpact()
    {
        itsImpactFlag = true;
    }

    private void BodyLost()
    {
        itsBodyLostFlag = true;
    }

    public override int RefEnemyId() => 67;
}
