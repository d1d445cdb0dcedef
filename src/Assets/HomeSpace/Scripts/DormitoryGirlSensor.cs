/*
 * Polls the player's offset from this object in a coroutine. When the rounded ground-plane offset
 * is within Manhattan distance 4, it reports a compact direction code. Polling slows down as the
 * player moves farther away.
 */
using System;
using System.Collections;
using UnityEngine;

public class DormitoryGirlSensor : MonoBehaviour
{
    private bool itsInitFlag = true;

    [SerializeField]
    private Transform itsPlayer;

    public void StartSensor(Action<int> theEnterSignal)
    {
        StartCoroutine(SensorSequence(theEnterSignal));
    }

    public void StopSensor()
    {
        // Stops the polling before the component removes itself.
        StopAllCoroutines();
        UnityEngine.Object.Destroy(this);
    }

    public void PauseSensor()
    {
        StopAllCoroutines();
    }

    private IEnumerator SensorSequence(Action<int> theEnterSignal)
    {
        Transform theTransform = transform;
        // Only the first run waits 10 to 11 seconds. A later StartSensor after PauseSensor resumes
        // polling immediately, because the flag stays false.
        if (itsInitFlag)
        {
            itsInitFlag = false;
            yield return new WaitForSeconds(UnityEngine.Random.Range(10f, 11f));
        }
        for (; ; )
        {
            Vector3 toTarget = itsPlayer.position - theTransform.position;
            float theDistance = toTarget.magnitude;
            int rawX = Mathf.RoundToInt(toTarget.x);
            int rawY = Mathf.RoundToInt(toTarget.z);
            int x = Mathf.Abs(rawX);
            int y = Mathf.Abs(rawY);
            if (x + y < 5)
            {
                // The code is 3*sign(x) + sign(z), which ranges from -4 to 4. Example: rawX -2 and
                // rawY 1 give -3 + 1 = -2, and an exact overlap gives 0.
                theEnterSignal((x == 0 ? 0 : rawX / x * 3) + (y == 0 ? 0 : rawY / y));
            }
            if (7f < theDistance)
            {
                // Beyond 7 units the delay grows with distance; at 12 units it waits (12 - 6) *
                // 0.2 = 1.2 seconds. Closer than that, it checks every frame.
                yield return new WaitForSeconds((theDistance - 6f) * 0.2f);
            }
            else
            {
                yield return null;
            }
        }
    }
}
