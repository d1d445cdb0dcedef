/*
 * Plays a warp effect that follows a host's x and y. After one frame it plays the warp sound,
 * fades the portal in over about a second and calls the peak callback. It then holds for 0.2
 * seconds, fades out over about a second, calls the done callback and destroys itself a frame
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PortalAction : MonoBehaviour
{
  public void StartWarp(Transform theHost, System.Action thePeakSignal, System.Action theDoneSignal) {
    Vector3 thePosition = theHost.position;
    SpriteRenderer theRenderer = GetComponent<SpriteRenderer>();

    // The portal keeps z at -2 throughout, and only x and y track the host, so a host moving in z
    // during the peak callback does not change the portal's depth.
    thePosition.z = -2;
    transform.position = thePosition;
    
    theRenderer.sprite = GameSpriteProvider2.GetWarp();

    StartCoroutine(WarpSequence(theRenderer, theHost, thePeakSignal, theDoneSignal));
  }

  private IEnumerator WarpSequence(SpriteRenderer theRenderer, Transform theHost,
                                 System.Action thePeakSignal, System.Action theDoneSignal)
  {
    Transform theTransform = transform;
    Vector3 thePosition = theTransform.position;
    Color theColor = new Color(1f, 1f, 1f, 0f);
    float theAlpha = 0;

    yield return null;

    AudioClipPlayer2.PlayWarp();

    while (theAlpha < 1f) {
      thePosition.x = theHost.position.x;
      thePosition.y = theHost.position.y;
      theTransform.position = thePosition;

      theAlpha += Time.deltaTime;
      theColor.a = Mathf.Min(theAlpha, 1f);
      theRenderer.color = theColor;

      yield return null;
    }

    // Runs once, while the portal is fully opaque.
    thePeakSignal();

    float theDelayLimit = Time.time + 0.2f;

    while (Time.time < theDelayLimit) {
      thePosition.x = theHost.position.x;
      thePosition.y = theHost.position.y;
      theTransform.position = thePosition;

      yield return null;
    }

    theAlpha = 1;    
    while (0 < theAlpha) {
      thePosition.x = theHost.position.x;
      thePosition.y = theHost.position.y;
      theTransform.position = thePosition;

      theAlpha -= Time.deltaTime;
      theColor.a = Mathf.Max(theAlpha, 0f);
      theRenderer.color = theColor;
      
      yield return null;
    }

    yield return null;

    theDoneSignal();

    yield return null;

    Destroy(gameObject);
  }
}
