/*
 * Pop-up placard shown while the player stands on a spot. Each instance runs its own
 * PlacardSequence but shares one UI image, sprite set and player, all set by the static Setup.
 * Setup must run before the first check about 5 to 6 s after Start. A cycle waits until the player
 * is within 0.5 units and the motor reports direction 0. It then grows the image over 0.2 s, plays
 * a sound, waits for movement or distance, shrinks it back, hides it and pauses 0.5 s.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlacardAction : MonoBehaviour
{
    private static readonly float itsOpenPointY = 130;
    private static readonly float itsOpenWidth = 128;
    private static readonly float itsOpenHeight = 64;
    private static readonly float itsClosePointY = 101.5f;
    private static readonly float itsCloseWidth = 6;
    private static readonly float itsCloseHeight = 3;

    [SerializeField] private int itsPlacardIndex;

    /// <summary>
    /// These static references are shared by every instance; RemoveSprites clears only the sprite
    /// set.
    /// </summary>
    private static Sprite[] itsSprites;
    private static GameObject itsPlacard;
    private static Transform itsPlayer;
    private static BillboardCharacterMotor itsPlayerMotor;

    private void Start()
    {
        StartCoroutine(PlacardSequence());
    }

    private IEnumerator PlacardSequence()
    {
        Transform theTransform = transform;

        yield return new WaitForSeconds(Random.Range(5f, 6f));

        while (true)
        {
            Vector3 theDistance = itsPlayer.position - theTransform.position;
            float theRange = theDistance.magnitude;

            // Within 3 units the check runs every frame. Farther away it waits (range - 2.5) × 0.2
            // s, so 7.5 units waits 1 s.
            if (theRange >= 0.5f || (itsPlayerMotor.RefDirection() != 0))
            {
                if (theRange <= 3f)
                {
                    yield return null;
                }
                else
                {
                    yield return new WaitForSeconds((theRange - 2.5f) * 0.2f);
                }
                continue;
            }

            RectTransform thePlacardTransform = itsPlacard.transform as RectTransform;
            Vector3 thePosition = new Vector3(0, itsClosePointY, 0);
            float theRate = 0;

            // Any index of 6 or more becomes 7 when CheckAprilFool returns true and 6 otherwise.
            // Since both stay at 6 or more, this is recomputed every cycle.
            if (itsPlacardIndex >= 6)
            {
                itsPlacardIndex = DateTimeUtil.CheckAprilFool(false) ? 7 : 6;
            }

            itsPlacard.GetComponent<Image>().sprite = itsSprites[itsPlacardIndex];
            // The image is placed at the closed size and position before activation, so its first
            // visible frame is the small rectangle.
            thePlacardTransform.localPosition = thePosition;
            thePlacardTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, itsCloseWidth);
            thePlacardTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, itsCloseHeight);
            itsPlacard.SetActive(true);

            yield return null;

            while (true)
            {
                yield return null;

                // theRate grows by 5 per second, about 0.2 s in all. At theRate 0.5 the image is
                // 67×33.5 at y 115.75.
                theRate += 5 * Time.deltaTime;
                if (theRate >= 1f)
                {
                    break;
                }

                thePosition.y = Mathf.Lerp(itsClosePointY, itsOpenPointY, theRate);
                thePlacardTransform.localPosition = thePosition;
                float theWidth = Mathf.Lerp(itsCloseWidth, itsOpenWidth, theRate);
                thePlacardTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, theWidth);
                float theHeight = Mathf.Lerp(itsCloseHeight, itsOpenHeight, theRate);
                thePlacardTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, theHeight);
            }
            // The loop breaks before applying theRate ≥ 1, so the exact open values are set here.
            thePosition.y = itsOpenPointY;
            thePlacardTransform.localPosition = thePosition;
            thePlacardTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, itsOpenWidth);
            thePlacardTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, itsOpenHeight);
            AudioClipPlayer1.PlayPlacard();

            while (true)
            {
                theDistance = itsPlayer.position - theTransform.position;
                theRange = theDistance.magnitude;
                // Closing needs a range over 0.5, while opening needed one under 0.5. At exactly
                // 0.5 the placard stays open.
                if (itsPlayerMotor.RefDirection() != 0 || theRange > 0.5f)
                {
                    break;
                }
                yield return null;
            }

            thePlacardTransform = itsPlacard.transform as RectTransform;
            thePosition = new Vector3(0, itsOpenPointY, 0);
            theRate = 0;

            while (true)
            {
                yield return null;

                theRate += 5 * Time.deltaTime;
                if (theRate >= 1f)
                {
                    break;
                }

                // This reverses the opening interpolation with the same 0.2 s timing.
                thePosition.y = Mathf.Lerp(itsOpenPointY, itsClosePointY, theRate);
                thePlacardTransform.localPosition = thePosition;
                float theWidth = Mathf.Lerp(itsOpenWidth, itsCloseWidth, theRate);
                thePlacardTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, theWidth);
                float theHeight = Mathf.Lerp(itsOpenHeight, itsCloseHeight, theRate);
                thePlacardTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, theHeight);
            }
            thePosition.y = itsClosePointY;
            thePlacardTransform.localPosition = thePosition;
            thePlacardTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, itsCloseWidth);
            thePlacardTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, itsCloseHeight);

            yield return null;
            // The image is hidden one frame after the final closed size is applied.
            itsPlacard.SetActive(false);

            // This pause keeps the placard from reopening at once if the player stops again on the
            // spot.
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// thePlayer must carry a BillboardCharacterMotor, which is cached for the direction checks.
    /// </summary>
    public static void Setup(Sprite[] theSprites, GameObject thePlacard, Transform thePlayer)
    {
        itsSprites = theSprites;
        itsPlacard = thePlacard;
        itsPlayer = thePlayer;
        itsPlayerMotor = thePlayer.GetComponent<BillboardCharacterMotor>();
    }

    public static void RemoveSprites()
    {
        // Only the sprite set is cleared; the image, player and motor references remain.
        itsSprites = null;
    }
}
