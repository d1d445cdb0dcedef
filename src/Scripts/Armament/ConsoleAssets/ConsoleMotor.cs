/*
 * Slides the object along local x between 200 (closed) and 0 (open) at 400 units per second, so
 * each move takes about half a second. Each move runs as a coroutine that calls the given callback
 * on arrival. A mask object is shown before closing starts and hidden only after opening finishes,
 * so it is up during closing and until an opening completes.
 */
using System.Collections;
using UnityEngine;

public class ConsoleMotor : MonoBehaviour
{
    private readonly Vector3 itsBasePositionOpen = new Vector3(0f, 0f, 0f);
    private readonly Vector3 itsBasePositionClose = new Vector3(200f, 0f, 0f);
    private readonly float itsMoveSpeed = 400f;
    
    [SerializeField] private GameObject itsMask;

    private Transform itsTransform;

    void Awake()
    {
        itsTransform = transform;
        // Starts closed, so the first OpenConsole slides in from x 200.
        itsTransform.localPosition = itsBasePositionClose;
    }

    public void OpenConsole(System.Action theDoneSignal )
    {
        StartCoroutine(OpenSequence(theDoneSignal));
    }

    private IEnumerator OpenSequence(System.Action theDoneSignal)
    {
        Vector3 thePosition = itsBasePositionClose;
        float thePosX = itsBasePositionClose.x;
        float theGoalX = itsBasePositionOpen.x;

        yield return null;

        while (theGoalX < thePosX)
        {
            thePosX -= itsMoveSpeed * Time.deltaTime;
            // The last step is clamped so the panel lands exactly on the goal. For example, at x 3
            // with a 6.7 unit step it is set to 0 rather than -3.7.
            if (theGoalX < thePosX)
            {
                thePosition.x = thePosX;
            }
            else
            {
                thePosition.x = theGoalX;
            }
            itsTransform.localPosition = thePosition;
            yield return null;
        }

        theDoneSignal();
        itsMask.SetActive(false);
    }

    public void CloseConsole(System.Action theDoneSignal)
    {
        itsMask.SetActive(true);
        StartCoroutine(CloseSequence(theDoneSignal));
    }

    private IEnumerator CloseSequence(System.Action theDoneSignal)
    {
        Vector3 thePosition = itsBasePositionOpen;
        float thePosX = itsBasePositionOpen.x;
        float theGoalX = itsBasePositionClose.x;

        yield return null;

        while (thePosX < theGoalX)
        {
            thePosX += itsMoveSpeed * Time.deltaTime;
            if (thePosX < theGoalX)
            {
                thePosition.x = thePosX;
            }
            else
            {
                thePosition.x = theGoalX;
            }
            itsTransform.localPosition = thePosition;

            yield return null;
        }

        theDoneSignal();
    }
}
