/*
 * Sets up a body with eight attached child parts so that their colliders skip contacts with the
 * body and with their ring neighbours, then turns its armament on. Above short level 9 it also
 * zeroes the wreck release rate. Each call it only rotates left while the camera is within 100
 * units, and idles otherwise.
 */
using UnityEngine;

/// <summary>雜魚のコントローラの追記(AI強化用)</summary>
public class EnemyG12aController : EnemyController
{
    /// <summary>敵スタートモーション(AI・アクション含む)</summary>
    protected override void StartControl()
    {
        Collider itsG12Body = itsTransform.Find("G12a").Find("G12Body").GetComponent<Collider>();
        // Children must be named EnemyG12b1 to EnemyG12b8, each with a G12b child collider; if one
        // is missing, Find returns null and the loop throws.
        Collider[] itsG12ParticleBodies = new Collider[8];
        Transform itsG12Particle;

        for (int i = 0; i < 8; i++)
        {
            itsG12Particle = itsTransform.Find("EnemyG12b" + (i + 1).ToString("D1"));
            itsG12ParticleBodies[i] = itsG12Particle.Find("G12b").GetComponent<Collider>();
        }
        for (int i = 0; i < 8; i++)
        {
            Physics.IgnoreCollision(itsG12ParticleBodies[i], itsG12Body);
            // Pairs each child with the next one, wrapping from 8 back to 1, so only ring
            // neighbours ignore each other, not every pair.
            Physics.IgnoreCollision(itsG12ParticleBodies[i], itsG12ParticleBodies[(i + 1) % 8]);
        }
        // Strictly above short level 9, the wreck under this enemy releases at rate zero.
        if (9 < SortieManager.RefShortLevel())
        {
            itsTransform.Find("Wreck").GetComponent<WreckReleaser>().SetReleaseRate(0f);
        }

        itsArmSwitcher.SwitchArmament(true);
    }

    /// <summary>敵メインモーション(AI・アクション含む)</summary>
    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        float itsCameraDistance = theTargetInfo.itsCameraDistance;

        if (itsCameraDistance < 100f)
        {

            itsNavigator.TurnLeft();
        }
        else
        {

            itsNavigator.GoIdle();
        }
    }

    /// <returns>敵固有のID</returns>
    public override int RefEnemyId()
    {
        return 12;
    }
}
