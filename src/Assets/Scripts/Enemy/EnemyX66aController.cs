/*
 * Runs a station that spawns five gun mounts around itself and five minions farther out, arms the
 * guns while the target is near, and warps away once it is hit or any gun or minion is gone. Guns
 * become children of this object, while minions join its parent, so only the guns move with it.
 * MainControl checks one gun/minion slot per call. Goaway sets a flag that stops all later
 * control, withdraws the minions, and destroys this object when the warp effect reports its peak.
 */
using UnityEngine;

public class EnemyX66aController : EnemyController
{
    [SerializeField]
    private GameObject itsGunPrefab;
    [SerializeField]
    private GameObject itsMinionPrefab;
    [SerializeField]
    private GameObject itsGoawayEffectPrefab;

    /// <summary>
    /// SetupEnemy fills slot k of both arrays. Once an entry's object is destroyed it compares
    /// equal to null, which MainControl uses to detect losses.
    /// </summary>
    private EnemyX66bController[] itsGunControllers = new EnemyX66bController[5];
    private EnemyX02Controller[] itsMinionControllers = new EnemyX02Controller[5];
    private int itsTestIndex;
    private bool itsActiveFlag;
    private bool itsGoawayFlag;

    protected override void SetupEnemy()
    {
        GameObject instance;
        // Each gun starts 20.7 units along local up and is then swung about this position. With
        // unitDelta at 72, the angles about -Z are -180, -108, -36, 36 and 108 for k = 0 to 4.
        Vector3 gunPosition = itsTransform.position + itsTransform.up * 20.7F;
        Quaternion gunRotation = itsTransform.rotation;
        Transform minionParent = itsTransform.parent;
        const float unitDelta = 72F;

        for (int k = 4; 0 <= k; k--)
        {
            instance = Instantiate(itsGunPrefab, gunPosition, gunRotation);
            instance.name = "X66b_" + k.ToString("D1");
            Transform unit = instance.transform;
            unit.RotateAround(itsTransform.position, -Vector3.forward, k * unitDelta - 180F);
            unit.parent = itsTransform;
            itsGunControllers[k] = instance.GetComponent<EnemyX66bController>();

            // Minions start 70 units from this position toward the world origin and are swung
            // about +Z by k * 72 + 36, giving 36, 108, 180, 252 and 324 degrees.
            instance = Instantiate(itsMinionPrefab, itsTransform.position - itsTransform.position.normalized * 70F, Quaternion.identity);
            unit = instance.transform;
            unit.RotateAround(itsTransform.position, Vector3.forward, k * unitDelta + unitDelta * 0.5F);
            unit.parent = minionParent;
            itsMinionControllers[k] = instance.GetComponent<EnemyX02Controller>();
        }
    }

    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        (_, float distance, _, float cameraDistance) = theTargetInfo;

        if (!itsGoawayFlag)
        {
            if (cameraDistance < 300)
                itsNavigator.TurnLeft();
            else
                itsNavigator.GoIdle();

            // Activation uses a 200/210 band, so a target hovering near 205 does not toggle the
            // guns every frame.
            if (itsActiveFlag)
            {
                if (210 < distance)
                    SetActive(false);
            }
            else if (distance < 200)
                SetActive(true);

            // Only one slot is tested per call and itsTestIndex cycles from 0 to 4, so a loss is
            // noticed within five calls.
            if (itsGunControllers[itsTestIndex] == null || itsMinionControllers[itsTestIndex] == null)
                Goaway();

            itsTestIndex = (itsTestIndex + 1) % 5;
        }
    }

    private void SetActive(bool theValue)
    {
        foreach (EnemyX66bController controller in itsGunControllers)
        {
            if (controller != null)
                controller.SetActive(theValue);
        }
        itsActiveFlag = theValue;
    }

    /// <summary>
    /// Any impact starts the departure, and the flag makes that happen only once.
    /// </summary>
    private void ImpactOccurred()
    {
        if (!itsGoawayFlag)
            Goaway();
    }

    private void Goaway()
    {
        itsGoawayFlag = true;
        SetActive(false);
        foreach (EnemyX02Controller controller in itsMinionControllers)
        {
            if (controller != null)
                controller.Withdraw();
        }
        // WarpPeak is handed to the effect as a callback, and the object is destroyed only when
        // that callback runs.
        GameObject instance = Instantiate(itsGoawayEffectPrefab, transform.position, Quaternion.identity);
        WandererWarpAction script = instance.GetComponent<WandererWarpAction>();
        script.StartWarp(WarpPeak);
    }

    private void WarpPeak()
    {
        Destroy(gameObject);
    }

    public override int RefEnemyId()
    {
        return 66;
    }
}
