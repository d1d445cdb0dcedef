/*
 * Shrine whose monument turns to a target color once the player has circled it enough. After a
 * random 5 to 6 s delay, ShrineSequence waits for the player to come within 4.4 units, then sums
 * the signed angle the player sweeps around the shrine each frame. Over 1800 degrees ends the
 * test, plays a sound and fades the color over one second. The result lives in a static flag, kept
 * across scene loads until ExitGamePlayer clears it, and GoToBattle counts it as one of three luck
 * sources.
 */
using System.Collections;
using UnityEngine;

public class LuckyShrine : MonoBehaviour
{
    [SerializeField] private Transform itsPlayer;
    [SerializeField] private DormitoryGirlDialog itsDormitoryGirl;

    private readonly Color itsTargetColor = new Color(1, 0.63333f, 0);

    
    private static bool itsLuckyFlag;

    private void Start()
    {
        // If the flag is already set, the color is applied at once and no test runs.
        if (itsLuckyFlag)
        {
            transform.Find("MonumentBody").GetComponent<MeshRenderer>().material.color = itsTargetColor;
        }
        else
        {
            StartCoroutine(ShrineSequence());
        }
    }

    private IEnumerator ShrineSequence()
    {
        Transform theTransform = transform;
        bool theTestFlag = true;
        float theTotalAngle = 0;

        yield return new WaitForSeconds(Random.Range(5f, 6f));

        while (theTestFlag)
        {
            while (true)
            {
                // The polling interval scales with distance. Beyond 5 units the wait is (range -
                // 2.5) × 0.2 s, so 10 units waits 1.5 s; between 4.4 and 5 units it checks every
                // frame.
                Vector3 theDistance = itsPlayer.position - theTransform.position;
                float theRange = theDistance.magnitude;

                if (theRange < 4.4f)
                {
                    break;
                }

                if (theRange <= 5f)
                {
                    yield return null;
                    continue;
                }

                yield return new WaitForSeconds((theRange - 2.5f) * 0.2f);
            }

            // Counting begins below 4.4 units but stops only beyond 4.6, which leaves a band where
            // the player can move without ending the count.
            Vector3 theLastPosition = itsPlayer.position - theTransform.position;
            // Leaving the radius discards the sum; the next approach starts again from zero.
            theTotalAngle = 0;

            yield return null;

            while (true)
            {
                Vector3 theDistance = itsPlayer.position - theTransform.position;
                if (theDistance.magnitude > 4.6f)
                {
                    break;
                }

                // Frames with no movement, or with a turn of 0.05 degrees or less, change nothing.
                if (theDistance != theLastPosition)
                {
                    float theAngle = Vector3.SignedAngle(theLastPosition, theDistance, Vector3.up);
                    if (Mathf.Abs(theAngle) > 0.05)
                    {
                        // Positive turns accumulate, and so do small negative ones down to -1
                        // degree. A backward turn larger than 1 degree resets the sum to zero.
                        if (theAngle > -1f)
                        {
                            theTotalAngle += theAngle;
                            // 1800 degrees is five full circles around the shrine.
                            if (theTotalAngle > 1800)
                            {
                                theTestFlag = false;
                                break;
                            }
                        }
                        else
                        {
                            theTotalAngle = 0;
                        }
                    }
                }

                theLastPosition = theDistance;
                yield return null;
            }

        }

        AudioClipPlayer1.PlayLucky();

        Material theMaterial = theTransform.Find("MonumentBody").GetComponent<MeshRenderer>().material;
        Color theBaseColor = theMaterial.color;

        // theTotalAngle is reused here as the fade time in seconds.
        theTotalAngle = 0;

        while (theTotalAngle < 1f)
        {
            yield return null;
            theTotalAngle += Time.deltaTime;

            if (theTotalAngle < 1f)
            {
                // Half a second in, for example, the color is halfway between the starting color
                // and the target.
                theMaterial.color = Color.Lerp(theBaseColor, itsTargetColor, theTotalAngle);
            }
            else
            {
                theMaterial.color = itsTargetColor;
                break;
            }
        }

        // The flag is set only after the fade ends, so destroying the shrine mid-fade leaves it
        // false.
        itsLuckyFlag = true;
    }

    private void GoToBattle()
    {
        bool theLuckyFlag = itsLuckyFlag;
        bool theGirlLuckFlag = itsDormitoryGirl.GetLuck();
        bool theLuckyDay = DateTimeUtil.CheckLuckyDay(false);
        // Each true flag adds one, giving 0 to 3. For example, shrine done and lucky day without
        // the girl's luck gives 2.
        int theTotal = (theLuckyFlag ? 1 : 0) + (theGirlLuckFlag ? 1 : 0) + (theLuckyDay ? 1 : 0);
        LogHandler.DisplayLog("LuckyShrint:GoToBattle " + theLuckyFlag.ToString() + "/" + theGirlLuckFlag.ToString() + "/" + theLuckyDay.ToString() + " " + theTotal.ToString());

        LuckManagerP.SetInternalLuck(theTotal);
    }

    private void ExitGamePlayer()
    {
        // Clearing the static flag makes the shrine test run again on its next Start.
        itsLuckyFlag = false;
    }
}
