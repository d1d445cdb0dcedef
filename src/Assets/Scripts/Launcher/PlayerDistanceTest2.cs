/*
 * Polls this object's distance to the player origin in two independent coroutines, one for radar
 * and one for sight. Each fires an in callback when its gap turns negative and an out callback
 * when it turns back. Each loop runs until the object or its coroutines stop, checking every frame
 * when near and sleeping longer the farther out it is.
 */
using System.Collections;

using UnityEngine;

public class PlayerDistanceTest2 : MonoBehaviour
{
  private float itsRadarMargin;
  private float itsSightMargin;

  private bool itsRadarFlag;
  private bool itsSightFlag;

  private System.Action itsRadarInSignal, itsRadarOutSignal;
  private System.Action itsSightInSignal, itsSightOutSignal;

  public void StartRadarTest(System.Action theRadarInSignal, System.Action theRadarOutSignal, float theMargin = 1f)
  {
    itsRadarInSignal = theRadarInSignal;
    itsRadarOutSignal = theRadarOutSignal;
    itsRadarMargin = theMargin;

    // A repeat call only swaps the callbacks and margin; the running coroutine uses them at its
    // next check.
    if (!itsRadarFlag) {
      StartCoroutine(RadarTestSequence());
      itsRadarFlag = true;
    }
  }

  public void StartSightTest(System.Action theSightInSignal, System.Action theSightOutSignal, float theMargin = 1f)
  {
    itsSightInSignal = theSightInSignal;
    itsSightOutSignal = theSightOutSignal;
    itsSightMargin = theMargin;

    if (!itsSightFlag) {
      StartCoroutine(SightTestSequence());
      itsSightFlag = true;
    }
  }

  private IEnumerator RadarTestSequence()
  {
    Transform theTransform = transform;
    bool theRadarInFlag = false;

    // A random start delay spreads the first checks of many objects over different frames.
    yield return new WaitForSeconds(Random.Range(0.05f, 0.15f));

    while (true) {
      //  distance test

      float theGap = PlayerDistanceOrigin2.GetRadarGap(theTransform, itsRadarMargin);
      bool isRadarIn = (theGap < 0);

      // The flag starts false, so starting inside fires the in callback on the first check, and
      // out fires only after having been in.
      if (isRadarIn != theRadarInFlag) {
        theRadarInFlag = isRadarIn;

        if (theRadarInFlag) {
          if (itsRadarInSignal != null) {
            itsRadarInSignal.Invoke();
          }
        }
        else {
          if (itsRadarOutSignal != null) {
            itsRadarOutSignal.Invoke();
          }
        }
      }

      // The wait grows with the gap: gap 110 waits 2 seconds and gap 20 waits 0.2; at 15 or less
      // it checks every frame.
      if (15 < theGap) {
        yield return new WaitForSeconds((theGap - 10f) * 0.02f);
      }
      else {
        yield return null;
      }
    }
  }

  /// <summary>
  /// Works like the radar loop but measures against the sight range.
  /// </summary>
  private IEnumerator SightTestSequence()
  {
    Transform theTransform = transform;
    bool theSightInFlag = false;

    yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.15f));

    while (true) {
      //  distance test

      float theGap = PlayerDistanceOrigin2.GetSightGap(theTransform, itsSightMargin);
      bool isSightIn = (theGap < 0);

      if (isSightIn != theSightInFlag) {
        theSightInFlag = isSightIn;

        if (theSightInFlag) {
          if (itsSightInSignal != null) {
            itsSightInSignal.Invoke();
          }
        }
        else {
          if (itsSightOutSignal != null) {
            itsSightOutSignal.Invoke();
          }
        }
      }

      if (15 < theGap) {
        yield return new WaitForSeconds((theGap - 10f) * 0.02f);
      }
      else {
        yield return null;
      }
    }
  }
}
