/*
 * Zooms a camera viewport from a small rect beside a UI pointer up to the camera's own rect, and
 * back down again. TurnOn acts only when the camera is off and TurnOff only when it is on, so
 * other calls are ignored with no callback. Each zoom fires a period signal once, when it crosses
 * 0.8, and a done signal at the end.
 */
using System.Collections;
using UnityEngine;

public class TerminalCameraAction : MonoBehaviour
{
    private enum enumTerminalPhase{
        INIT,
        OFF,
        OPEN,
        ON,
        CLOSE,
    }

    [SerializeField]
    private float itsZoomSpeed = 1.0f;
    [SerializeField]
    private UiObjectPointer itsObjectPointer;

    private Camera itsCamera;
    private ScreenManagerCamera itsScreenManager;

    private Rect itsOnRect;
    private Rect itsOffRect;

    private enumTerminalPhase itsPhase;

    private System.Action itsPeriodSignal;
    private System.Action itsDoneSignal;

    private void Awake()
    {
        itsCamera = GetComponent<Camera>();
        itsScreenManager = GetComponent<ScreenManagerCamera>();
        // The rect set on the camera at Awake is the fully open viewport.
        itsOnRect = itsCamera.rect;
        itsPhase = enumTerminalPhase.OFF;
    }

    public void TurnOn(System.Action thePeriodSignal,System.Action theDoneSignal)
    {
        if (itsPhase == enumTerminalPhase.OFF){
            Vector3 thePoint = itsObjectPointer.GetViewportPoint();
    
            itsPeriodSignal = thePeriodSignal;
            itsDoneSignal = theDoneSignal;
            itsPhase = enumTerminalPhase.OPEN;
            // A 0.05 square offset from the pointer's viewport point, e.g. point (0.5, 0.5) gives
            // x 0.35 and y 0.475.
            itsOffRect = new Rect(thePoint.x-0.15f,thePoint.y-0.025f,0.05f,0.05f);
            itsScreenManager.ChangeRect(itsOffRect);
            StartCoroutine(OpenSequence());
        }
    }

    private IEnumerator OpenSequence()
    {
        float theRate = 0.0f;
        float thePrevRate = 0.0f;
        Rect theRect = itsOffRect;
        yield return new WaitForSeconds(0.1f);
        itsCamera.enabled = true;
        // The rate grows by itsZoomSpeed per second, so a speed of 1 takes about 1 s; the last
        // step is skipped and the open rect is set exactly.
        while(theRate<1.0f){
            theRate += itsZoomSpeed*Time.deltaTime;

            if (theRate<1.0f){
                theRect.x = Mathf.Lerp(itsOffRect.x,itsOnRect.x,theRate);
                theRect.y = Mathf.Lerp(itsOffRect.y,itsOnRect.y,theRate);
                theRect.width = Mathf.Lerp(itsOffRect.width,itsOnRect.width,theRate);
                theRect.height = Mathf.Lerp(itsOffRect.height,itsOnRect.height,theRate);
                itsScreenManager.ChangeRect(theRect);
            }

            // Comparing with the previous rate fires the period signal only on the frame the rate
            // crosses 0.8.
            if (0.8f<=theRate && thePrevRate<0.8f){
    			itsPeriodSignal();
            }
            thePrevRate = theRate;
            yield return null;
        }
        itsScreenManager.ChangeRect(itsOnRect);
        itsPhase = enumTerminalPhase.ON;
        itsDoneSignal();
    }

    public void TurnOff(System.Action thePeriodSignal,System.Action theDoneSignal)
    {
        if (itsPhase == enumTerminalPhase.ON){
            itsPeriodSignal = thePeriodSignal;
            itsDoneSignal = theDoneSignal;
            itsPhase = enumTerminalPhase.CLOSE;
            StartCoroutine(CloseSequence());
        }
    }

    private IEnumerator CloseSequence()
    {
        // Runs the opening in reverse, reusing the small rect from the last TurnOn, and disables
        // the camera at the end.
        float theRate = 1.0f;
        float thePrevRate = 1.0f;
        Rect theRect = itsOnRect;
        while(0.0f<theRate){
            theRate -= itsZoomSpeed*Time.deltaTime;

            if (0.0f<theRate){
                theRect.x = Mathf.Lerp(itsOffRect.x,itsOnRect.x,theRate);
                theRect.y = Mathf.Lerp(itsOffRect.y,itsOnRect.y,theRate);
                theRect.width = Mathf.Lerp(itsOffRect.width,itsOnRect.width,theRate);
                theRect.height = Mathf.Lerp(itsOffRect.height,itsOnRect.height,theRate);
                itsScreenManager.ChangeRect(theRect);
            }

            if (0.8f<=thePrevRate && theRate<0.8f){
    			itsPeriodSignal();
            }
            thePrevRate = theRate;
            yield return null;
        }
        itsScreenManager.ChangeRect(itsOffRect);
        itsCamera.enabled = false;
        yield return new WaitForSeconds(0.1f);
        // The phase turns OFF before the callback, so the callback can call TurnOn again.
        itsPhase = enumTerminalPhase.OFF;
        itsDoneSignal();
    }
}
