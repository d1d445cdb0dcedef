/*
 * Fades a full-screen Image between clear and opaque through static calls that reach the
 * last-awoken instance, so those calls need an awoken fader. Awake makes the image fully opaque,
 * so a scene starts covered. Start waits one frame and then runs any start action stored
 * meanwhile; the SetStartAction overloads build that action around a FadeIn. Each fade cancels the
 * running one first, so only the newest request's done callback fires.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class GlobalFader : MonoBehaviour {
    private static GlobalFader itsInstance;
    private Image itsImage;
    private Color itsColor = Color.black;
    private System.Action itsStartAction;
    private void Awake() {
        itsInstance = this;
        itsImage = GetComponent<Image>();
        itsColor = itsImage.color;
        itsColor.a = 1f;
        itsImage.color = itsColor;
    }
    private IEnumerator Start() {
        yield return null;
        if (itsStartAction != null) {
            System.Action theAction = itsStartAction;
            itsStartAction = null;
            theAction();
        }
    }
    private void OnDestroy() {
        if (itsInstance == this) {
            itsInstance = null;
        }
    }
    private IEnumerator FadeSequence(float theTarget, float theTime, System.Action theDoneAction) {
        float theAlpha = itsImage.color.a;
        // Alpha per second: a 0.5 s fade moves 2 per second, or 0.04 per 0.02 s frame; a zero or
        // negative time jumps to the target in one step.
        float theSpeed = theTime > 0f ? 1f / theTime : float.PositiveInfinity;
        itsImage.enabled = true;
        while (theAlpha != theTarget) {
            theAlpha = Mathf.MoveTowards(theAlpha, theTarget, theSpeed * Time.deltaTime);
            itsColor.a = theAlpha;
            itsImage.color = itsColor;
            yield return null;
        }
        // Once fully clear, the image is disabled so it stops drawing; a fade out leaves it on.
        itsImage.enabled = 0f < theTarget;
        theDoneAction?.Invoke();
    }
    private void Fade(float theTarget, float theTime, System.Action theDoneAction) {
        // This also stops a Start that is still waiting its frame, which drops the stored start
        // action.
        StopAllCoroutines();
        StartCoroutine(FadeSequence(theTarget, theTime, theDoneAction));
    }
    public static void FadeIn(float theTime, System.Action theDoneAction) {
        itsInstance.Fade(0f, theTime, theDoneAction);
    }
    public static void FadeOut(float theTime, System.Action theDoneAction) {
        itsInstance.Fade(1f, theTime, theDoneAction);
    }
    public static void SetDefaultColor(Color theColor) {
        // Keeps the current alpha, so a color change during a fade doesn't make the opacity jump.
        float theAlpha = itsInstance.itsImage.color.a;
        itsInstance.itsColor = theColor;
        itsInstance.itsColor.a = theAlpha;
        itsInstance.itsImage.color = itsInstance.itsColor;
    }
    public static void SetStartAction(float theTime, System.Action theStartAction, System.Action theDoneAction) {
        itsInstance.itsStartAction = () => {
            theStartAction();
            FadeIn(theTime, theDoneAction);
        };
    }
    public static void SetStartAction(float theTime, System.Action theAction, bool theWaitFlag) {
        itsInstance.itsStartAction = () => {
            if (theWaitFlag) {
                FadeIn(theTime, theAction);
            } else {
                FadeIn(theTime, null);
                theAction();
            }
        };
    }
}
