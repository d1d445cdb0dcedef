/*
 * Animated prompt sprite switched by PromptOn and PromptOff. While on, it steps through six frames
 * every 0.08333 s (about half a second per loop). It hides 0.1 s after the flag is found off at
 * the end of a loop.
 */
using System.Collections;
using UnityEngine;

public class MediumPromptAction : MonoBehaviour
{
    /// <summary>
    /// The frame order 1,2,3,2,1,0 plays forward and back, so itsSprite needs at least four
    /// entries.
    /// </summary>
    private readonly int[] itsPromptTable = new int[] { 1, 2, 3, 2, 1, 0 };

    private SpriteRenderer itsRenderer;
    private Sprite[] itsSprite;
    private bool itsActiveFlag;
    private bool itsBusyFlag;



    private void Awake()
    {
        itsRenderer = GetComponent<SpriteRenderer>();
        itsRenderer.enabled = false;
        itsSprite = GameSpriteProvider1.GetMediumPrompt();
    }

    public void PromptOn()
    {
        itsActiveFlag = true;

        if (!itsBusyFlag)
        {
            itsBusyFlag = true;
            StartCoroutine(PromptSequence());
        }
    }

    public void PromptOff()
    {
        itsActiveFlag = false;
    }

    private IEnumerator PromptSequence()
    {
        itsRenderer.sprite = itsSprite[0];
        itsRenderer.enabled = true;

        while (itsActiveFlag)
        {
            for (int theIndex = 0; theIndex < 6; theIndex++)
            {
                yield return new WaitForSeconds(0.08333f);
                itsRenderer.sprite = itsSprite[itsPromptTable[theIndex]];
            }
        }

        yield return new WaitForSeconds(0.10f);

        itsBusyFlag = false;
        itsRenderer.enabled = false;
        // If PromptOn ran during the final wait, it saw itsBusyFlag still set and started nothing,
        // so the sequence is restarted here.
        if (itsActiveFlag) PromptOn();
    }
}
