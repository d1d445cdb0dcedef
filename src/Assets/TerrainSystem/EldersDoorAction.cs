/*
 * Drives a sliding double door built from child objects: a locked-door sprite shown while closed,
 * and an open-door group whose two leaves slide apart under a sprite mask. Start assigns every
 * sprite from the shared map sheet. DoorOpen and DoorClose each start a coroutine that swaps which
 * group is active and animates the leaves over about an eighth of a second. The caller's callback
 * runs only after the animation and its short pauses end.
 */
using System.Collections;
using UnityEngine;

public class EldersDoorAction : MonoBehaviour
{
    private void Start()
    {
        Transform theTransform = transform;
        Transform theOpenDoor = theTransform.Find("OpenDoor");
        Transform theDoorMask = theOpenDoor.Find("DoorMask");
        Sprite[] theSprites = GameSpriteProvider1.GetMap();
        // Sprites come from fixed indices into the map sheet. LeftDoor and RightDoor are children
        // of DoorMask, which gets its own SpriteMask sprite here.
        theTransform.Find("LockedDoor").GetComponent<SpriteRenderer>().sprite = theSprites[33];
        theOpenDoor.Find("RoomFloor").GetComponent<SpriteRenderer>().sprite = theSprites[24];
        theDoorMask.GetComponent<SpriteMask>().sprite = theSprites[70];
        theDoorMask.Find("LeftDoor").GetComponent<SpriteRenderer>().sprite = theSprites[34];
        theDoorMask.Find("RightDoor").GetComponent<SpriteRenderer>().sprite = theSprites[35];
    }

    /// <summary>
    /// Returns at once; theDoneSignal fires later from the coroutine, so callers must wait for it
    /// before treating the door as open. Calling again while a sequence runs starts a second
    /// coroutine on the same transforms.
    /// </summary>
    public void DoorOpen(System.Action theDoneSignal)
    {
        StartCoroutine(DoorOpenSequence(theDoneSignal));
    }
    private IEnumerator DoorOpenSequence(System.Action theDoneSignal)
    {
        Transform theLockedDoor = transform.Find("LockedDoor");
        Transform theOpenDoor = transform.Find("OpenDoor");
        Transform theDoorMask = theOpenDoor.Find("DoorMask");
        Transform theLeftDoor = theDoorMask.Find("LeftDoor");
        Transform theRightDoor = theDoorMask.Find("RightDoor");
        Vector3 thePositionL = Vector3.zero;
        Vector3 thePositionR = Vector3.zero;
        float theRate = 0;

        yield return null;

        // The leaves are reset to the closed position (local x 0) before the open group is shown,
        // so no earlier leaf position is visible.
        theLeftDoor.localPosition = thePositionL;
        theRightDoor.localPosition = thePositionR;
        theLockedDoor.gameObject.SetActive(false);
        theOpenDoor.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);

        while (true)
        {
            yield return null;

            // theRate grows by 8 per second, so the slide lasts about 0.125 s. At 60 fps each
            // frame adds about 0.133, and the loop ends on the eighth frame.
            theRate += 8f * Time.deltaTime;
            if (theRate >= 1)
            {
                break;
            }

            // The leaves move symmetrically from x 0 to ±0.5; for example, theRate 0.5 puts the
            // left leaf at -0.25 and the right at 0.25.
            thePositionL.x = -0.5f * theRate;
            theLeftDoor.localPosition = thePositionL;
            thePositionR.x = 0.5f * theRate;
            theRightDoor.localPosition = thePositionR;
        }

        // The break skips the last update, so the exact end positions of ±0.5 are set here.
        thePositionL.x = -0.5f;
        theLeftDoor.localPosition = thePositionL;
        thePositionR.x = 0.5f;
        theRightDoor.localPosition = thePositionR;
        yield return new WaitForSeconds(0.2f);
        // Runs once, after a further 0.2 s hold with the leaves fully open.
        theDoneSignal();
    }


    public void DoorClose(System.Action theDoneSignal)
    {
        StartCoroutine(DoorCloseSequence(theDoneSignal));
    }
    private IEnumerator DoorCloseSequence(System.Action theDoneSignal)
    {
        Transform theLockedDoor = transform.Find("LockedDoor");
        Transform theOpenDoor = transform.Find("OpenDoor");
        Transform theDoorMask = theOpenDoor.Find("DoorMask");
        Transform theLeftDoor = theDoorMask.Find("LeftDoor");
        Transform theRightDoor = theDoorMask.Find("RightDoor");
        // Closing starts from the fully open positions of ±0.5 and waits 0.2 s before the leaves
        // are snapped there.
        Vector3 thePositionL = new Vector3(-0.5f, 0, 0);
        Vector3 thePositionR = new Vector3(0.5f, 0, 0);
        float theRate = 0;

        yield return new WaitForSeconds(0.2f);

        theLeftDoor.localPosition = thePositionL;
        theRightDoor.localPosition = thePositionR;

        yield return null;

        while (true)
        {
            yield return null;

            theRate += 8f * Time.deltaTime;
            if (theRate >= 1)
            {
                break;
            }

            // This mirrors the opening curve; at theRate 0.25 the left leaf is at -0.375 and the
            // right at 0.375.
            thePositionL.x = -0.5f * (1 - theRate);
            theLeftDoor.localPosition = thePositionL;
            thePositionR.x = 0.5f * (1 - theRate);
            theRightDoor.localPosition = thePositionR;
        }

        // As in opening, the break skips the final step, so the leaves are set exactly to 0 here.
        thePositionL.x = 0;
        theLeftDoor.localPosition = thePositionL;
        thePositionR.x = 0;
        theRightDoor.localPosition = thePositionR;

        yield return new WaitForSeconds(0.2f);

        // The locked door replaces the open group only after the leaves have met and held for 0.2
        // s. The callback then waits one more frame.
        theOpenDoor.gameObject.SetActive(false);
        theLockedDoor.gameObject.SetActive(true);

        yield return null;

        theDoneSignal();
    }
}
