/*
 * Builds a jointed chain from this body and its child segments, fires and turns while the target
 * is near, and releases the segments one by one when LifeOver runs. StartControl hangs each
 * segment under the one before it and turns off collisions between neighbouring segments. It
 * stores the chain in itsChilds so that LifeOver can stagger the release.
 */
using UnityEngine;

public class EnemyX38aController : EnemyController
{
    /// <summary>
    /// Slots 0 to 4 hold EnemyX38b1 to EnemyX38b5 in chain order, and slot 5 holds EnemyX38c.
    /// </summary>
    private Transform[] itsChilds = new Transform[6];

    protected override void StartControl()
    {
        Transform child;

        Transform parent = transform;
        Collider parentBody = parent.Find("X38a").Find("X38BodyA").GetComponent<Collider>();
        Collider parentLink = parent.Find("X38a").Find("X38LinkA").GetComponent<Collider>();

        // Each pass hangs segment i under the previous link and makes its body ignore both
        // colliders of that link, so adjacent pieces can overlap at the joint. The three loop
        // variables then step one link down the chain.
        for (int i = 1; i < 6; i++)
        {
            child = itsTransform.Find("EnemyX38b" + i.ToString("D1"));

            Collider body = child.Find("X38b").Find("X38BodyB").GetComponent<Collider>();
            Collider link = child.Find("X38b").Find("X38LinkB").GetComponent<Collider>();

            child.parent = parent;
            Physics.IgnoreCollision(body, parentBody);
            Physics.IgnoreCollision(body, parentLink);

            parent = child;
            parentBody = body;
            parentLink = link;

            itsChilds[i - 1] = child;
        }

        child = itsTransform.Find("EnemyX38c");

        Collider bodyC = child.Find("X38c").Find("X38BodyC").GetComponent<Collider>();

        child.parent = parent;
        Physics.IgnoreCollision(bodyC, parentBody);
        Physics.IgnoreCollision(bodyC, parentLink);
        itsChilds[5] = child;
    }

    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        (float angle, float distance, float speed, float cameraDistance) = theTargetInfo;

        if (distance < 50)
            itsGunner.FireDirection(angle, distance, speed);

        if (cameraDistance < 320)
            itsNavigator.TurnLeft();
        else
            itsNavigator.GoIdle();
    }

    private void LifeOver()
    {
        // Slot 5 gets a 0.6 s delay and slot 0 gets 0.1 s, so the segment next to the body reaches
        // its timeout first.
        for (int i = 5; 0 <= i; i--)
            itsChilds[i].GetComponent<EnemyX38bController>().Release((i + 1) * 0.1f);
    }

    public override int RefEnemyId()
    {
        return 38;
    }
}
