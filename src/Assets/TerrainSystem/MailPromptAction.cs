/*
 * Blinking mail indicator: a sprite and an unread-count text pulse between two colors while unread
 * mail exists. SetPrompt toggles an active flag and starts PromptSequence only when none is
 * running. The sequence blinks while the flag stays set, hides both parts on exit, and restarts
 * itself if the flag came back on during its final frame.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class MailPromptAction : MonoBehaviour
{
    /// <summary>
    /// One blink cycle spans 2π of phase; at 4π per second, a cycle lasts 0.5 s.
    /// </summary>
    private readonly float itsRateLimit = Mathf.PI * 2;
    private readonly float itsBlinkSpeed = Mathf.PI * 4;
    private readonly Color itsColor1 = new Color(0.8f, 0.8f, 0.6f);
    private readonly Color itsColor2 = new Color(1, 1, 0.8f);

    private SpriteRenderer itsRenderer;
    private TextMeshPro itsText;
    private bool itsActiveFlag;
    private bool itsBusyFlag;

    private void Awake()
    {
        itsRenderer = GetComponent<SpriteRenderer>();
        itsRenderer.enabled = false;
        itsRenderer.sprite = GameSpriteProvider1.GetMailPrompt();
        itsText = transform.parent.Find("MailUnread").GetComponent<TextMeshPro>();
        itsText.enabled = false;
    }

    public void SetPrompt(int theUnreadCount)
    {
        // The count text updates on every positive call, even while blinking is already on. A zero
        // or negative count only clears the flag, and the sequence hides the prompt after its
        // current cycle.
        if (theUnreadCount > 0)
        {
            if (!itsActiveFlag)
            {
                itsActiveFlag = true;

                // itsBusyFlag prevents a second coroutine from starting while one is still running
                // or finishing.
                if (!itsBusyFlag)
                {
                    itsBusyFlag = true;
                    StartCoroutine(PromptSequence());
                }
            }
            itsText.text = theUnreadCount.ToString();
        }
        else
        {
            if (itsActiveFlag)
            {
                itsActiveFlag = false;
            }
        }
    }

    private IEnumerator PromptSequence()
    {
        float theRate = 0;

        itsRenderer.color = itsColor1;
        itsRenderer.enabled = true;

        itsText.color = itsColor1;
        itsText.enabled = true;

        while (itsActiveFlag)
        {
            while(theRate < itsRateLimit)
            {
                yield return null;
                theRate += itsBlinkSpeed * Time.deltaTime;
                // The blend factor runs from 0.99 at phase 0 to 0.01 at phase π, so neither end
                // color is reached exactly.
                Color theColor = Color.Lerp(itsColor1, itsColor2, 0.5f + 0.49f * Mathf.Cos(theRate));
                itsRenderer.color = theColor;
                itsText.color = theColor;
            }
            // Carrying the overshoot into the next cycle keeps the blink rate steady. The active
            // flag is checked only between full cycles.
            theRate -= itsRateLimit;
        }

        yield return null;

        itsBusyFlag = false;
        itsRenderer.enabled = false;
        itsText.enabled = false;
        // This covers SetPrompt turning the flag back on after the loop ended, while itsBusyFlag
        // still blocked a fresh start.
        if (itsActiveFlag)
        {
            itsBusyFlag = true;
            StartCoroutine(PromptSequence());
        }
    }
}
