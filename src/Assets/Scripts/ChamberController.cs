/*
 * Connects a chamber's trigger, noise fader and A26r object. The trigger's enter callback shows
 * the craft and front item and starts the noise. Its exit callback hides them and fades the noise
 * out. itsActiveFlag records whether the player is inside, and Sortie and ExitField act on it and
 * clear it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ChamberController : MonoBehaviour
{
  private ChamberA26rAction itsA26;
  private GameObject itsFrontItem;
  private GameObject itsHiddenItem;
  private bool itsActiveFlag;

  private void Awake()
  {
    var theTransform = transform;

    itsA26 = theTransform.Find("ChamberA26r").GetComponent<ChamberA26rAction>();
    itsFrontItem = theTransform.Find("FrontItem").gameObject;
    itsHiddenItem = theTransform.Find("HiddenItem").gameObject;

    theTransform.Find("ChamberTrigger").GetComponent<ChamberTrigger>()
                                       .SetDelegate(HangerEnter, HangerExit);
  }

  private void Start()
  {
    Invoke("HideObject", 0.2f);
  }

  private void HideObject()
  {
    itsA26.SetActive(false);
    itsFrontItem.SetActive(false);
    itsHiddenItem.SetActive(false);
  }

  private void HangerEnter()
  {
    itsActiveFlag = true;
    GetComponent<ChamberNoiseFader>().StartNoise();
    itsA26.SetActive(true);
    itsFrontItem.SetActive(true);
  }

  private void HangerExit()
  {
    itsActiveFlag = false;
    GetComponent<ChamberNoiseFader>().StopNoise();
    itsA26.SetActive(false);
    itsFrontItem.SetActive(false);
  }

  public void Sortie(Action theSortieSignal)
  {
    // Outside the chamber the callback runs at once. Inside, the flag is cleared first and the
    // hidden item shown. The callback then waits for the whole A26r sequence and the start of the
    // noise fade-out.
    if(itsActiveFlag)
    {
      itsActiveFlag = false;
      itsHiddenItem.SetActive(true);
      itsA26.Sortie(() =>
      {
        GetComponent<ChamberNoiseFader>().StopNoise();
        theSortieSignal();
      });
    }
    else
    {
      theSortieSignal();
    }
  }

  public void ExitField()
  {
    if(itsActiveFlag)
    {
      itsActiveFlag = false;
      GetComponent<ChamberNoiseFader>().StopNoise();
    }
  }
}
