/*
 * Launches one Stalkingfire shell per press. A coroutine waits until nothing lies within 1 unit
 * along the armament's up axis, plays a sound, and spawns and configures the shell as a child.
 * 0.05 seconds later it detaches the shell so it moves on its own, then holds the busy state for
 * 1.4 seconds more. TriggerOn ignores presses while busy.
 */
using System.Collections;
using UnityEngine;

public class ArmStalkingfireAction : ArmamentAction
{
    //---------------------------------------------------------------------------------------

    [SerializeField] private GameObject itsStalkingfirePrefab;

    private AudioSource itsAudio;
    private int itsLuckLevel;

    private bool itsFireFlag = false;

    //---------------------------------------------------------------------------------------

    protected override void SetupArmament()
    {
        itsAudio = GetComponent<AudioSource>();
    }

    protected override void TriggerOn()
    {
        if (!itsFireFlag)
        {
            itsFireFlag = true;
            SendBusySignal(true);

            StartCoroutine(FireSequence());
        }
    }

    private IEnumerator FireSequence()
    {
        // Polls every frame and holds the launch while a raycast on the default raycast layers
        // hits anything within 1 unit ahead.
        yield return new WaitWhile(() => Physics.Raycast(itsTransform.position, 
                                            itsTransform.up, out RaycastHit theHitinfo, 1));

        itsAudio.Play();

        var theStalkingfire = Instantiate(itsStalkingfirePrefab, itsTransform.position,
                                                        itsTransform.rotation, itsTransform);
        var theStalkingfireController = theStalkingfire.GetComponent<StalkingfireController>();

        theStalkingfire.layer = gameObject.layer;
        theStalkingfireController.SetupShell(itsRuntimeLevel, itsLuckLevel, itsMainObjectId);

        yield return new WaitForSeconds(0.05f);

        // The shell can be destroyed within those 0.05 seconds; Unity's null check covers that
        // before it is unparented.
        if (theStalkingfireController != null) theStalkingfireController.transform.parent = null;
        yield return new WaitForSeconds(1.4f);

        // The busy time is at least 1.45 seconds, plus however long the launch was blocked.
        itsFireFlag = false;
        SendBusySignal(false);
    }

    private void SetLuckLevel(int theLevel)
    {
        itsLuckLevel = theLevel;
    }

    public override bool GetStatus() => itsFireFlag;

    //---------------------------------------------------------------------------------------

    public override int GetArmamentId() => 24;

    public override string GetDisplayName() => "Stalkingfire";

    public override Vector4 GetActionRange()
    {
        return new Vector4(1000f, 30f, 45f, 1.5f);
    }

    protected override int[] GetLevelTable() => new int[] { 3, 10, 30, 9999, 9999 };

    //=======================================================================================
}
