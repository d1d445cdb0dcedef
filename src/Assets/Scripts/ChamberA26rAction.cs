/*
 * Plays a timed departure for the A26r object: the lamps turn red, the body rises half a unit, a
 * sound plays, both meshes fade out, the lamps return to green and the done callback fires.
 * ChamberController shows and hides the object through SetActive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChamberA26rAction : MonoBehaviour
{
  [SerializeField] private ChamberLampAction itsLampL;
  [SerializeField] private ChamberLampAction itsLampR;

  public void SetActive(bool theValue)
  {
    gameObject.SetActive(theValue);
  }

  public void Sortie(Action theDoneSignal)
  {
    StartCoroutine(SortieSequence(theDoneSignal));
  }

  private IEnumerator SortieSequence(Action theDoneSignal)
  {
    Transform theTransform = transform;
    Vector3 thePosition = theTransform.localPosition;
    float theBasePositionY = thePosition.y;
    float theCurrentPositionY = theBasePositionY;
    MeshRenderer theRenderer1 = theTransform.Find("A26rBody").GetComponent<MeshRenderer>();
    MeshRenderer theRenderer2 = theTransform.Find("A26rEngine2").GetComponent<MeshRenderer>();
    // Reading .material gives each renderer its own material instance, so the fade changes only
    // this object.
    Material theMaterial1 = theRenderer1.material;
    Material theMaterial2 = theRenderer2.material;
    Color theCurrentColor = Color.white;
    float theAlpha = 1f;

    yield return new WaitForSeconds(0.2f);
    itsLampL.TurnRed();
    itsLampR.TurnRed();
    yield return new WaitForSeconds(0.5f);

    // Rises at one unit per second, taking about half a second in all.
    while(theCurrentPositionY < theBasePositionY + 0.5f)
    {
      theCurrentPositionY += Time.deltaTime;
      thePosition.y = theCurrentPositionY;
      theTransform.localPosition = thePosition;
      yield return null;
    }
    GetComponent<AudioSource>().Play();

    // Alpha falls by one unit per second. On the frame it reaches zero, the renderers are disabled
    // instead, and they stay disabled with the object left at its raised position.
    while(0 < theAlpha)
    {
      theAlpha -= Time.deltaTime;
      if(0 < theAlpha)
      {
        theCurrentColor.a = theAlpha;
        theMaterial1.color = theCurrentColor;
        theMaterial2.color = theCurrentColor;
      }
      else
      {
        theRenderer1.enabled = false;
        theRenderer2.enabled = false;
      }
      yield return null;
    }
    yield return new WaitForSeconds(0.5f);
    itsLampL.TurnGreen();
    itsLampR.TurnGreen();
    yield return new WaitForSeconds(0.2f);

    theDoneSignal();
  }
}
