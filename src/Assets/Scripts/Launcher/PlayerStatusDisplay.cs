/*
 * Shows life and repair levels from a LifeManager with bars, numbers, a colored status icon and a
 * repeating alarm. DisplayStart sets the sprites and begins polling DisplayStatus every 0.1
 * seconds after 0.3 seconds; each poll redraws only what changed. When the LifeManager is gone,
 * the poll calls DisplayStop, which hides the elements and resets the cached values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PlayerStatusDisplay : MonoBehaviour
{
  private enum enumAlartPhase
  {
    OFF, ON1, ON2, OUT
  };

  [SerializeField]
  private LifeManager itsLifeManager;

  private Image itsLifeStatus;
  private Transform itsLifeBar;
  private Transform itsRepairBar;
  private TextMeshProUGUI itsLifeText;
  private TextMeshProUGUI itsRepairText;

  private int itsLifeValue;
  private int itsRepairValue;

  private Vector3 itsLifeBarPosition;
  private Vector3 itsRepairBarPosition;

  enumAlartPhase itsAlartPhase;
  private bool itsActiveFlag;

  /// <summary>
  /// Both arrays are indexed by alarm phase: only ON1 and ON2 sound the alarm, and the colors run
  /// green, yellow, red, black in the same order.
  /// </summary>
  private readonly bool[] itsAlartFlag = {false, true, true, false};
  private readonly Color[] itsStatusColor = {new Color(0, 255, 0), new Color(255, 255, 0),
                                             new Color(255, 0, 0), new Color(0, 0, 0)};

  private void Awake() {
    Transform theTransform = transform.Find("PlayerStatus");

    itsLifeStatus = theTransform.Find("LifeStatus").GetComponent<Image>();
    itsLifeBar = theTransform.Find("BarMask").Find("LifeBar");
    itsRepairBar = theTransform.Find("BarMask").Find("RepairBar");
    itsLifeText = theTransform.Find("LifeValue").GetComponent<TextMeshProUGUI>();
    itsRepairText = theTransform.Find("RepairValue").GetComponent<TextMeshProUGUI>();

    itsLifeBarPosition = itsLifeBar.localPosition;
    itsRepairBarPosition = itsRepairBar.localPosition;
  }

  private void DisplayStatus()
  {
    if (itsLifeManager != null) {
      // Rates become whole percents; for example 0.456 gives 46.
      int theLifeValue = Mathf.RoundToInt(itsLifeManager.GetLifeRate() * 100);
      int theRepairValue = Mathf.RoundToInt(itsLifeManager.GetRepairRate() * 100);

      LifeManager.enumLifePhase theLifePhase = itsLifeManager.RefLifePhase();

      enumAlartPhase theAlartPhase = enumAlartPhase.OFF;
      // Relies on the declared order of the life phases. Below CRITICAL is OFF, CRITICAL up to
      // ENDING is ON1, ENDING up to OVER is ON2, and OVER or later is OFF again.
      if (theLifePhase < LifeManager.enumLifePhase.ENDING) {
        if (theLifePhase < LifeManager.enumLifePhase.CRITICAL) {
          theAlartPhase = enumAlartPhase.OFF;
        }
        else {
          theAlartPhase = enumAlartPhase.ON1;
        }
      }
      else {
        if (theLifePhase < LifeManager.enumLifePhase.OVER) {
          theAlartPhase = enumAlartPhase.ON2;
        }
        else {
          theAlartPhase = enumAlartPhase.OFF;
        }
      }

      if (theLifeValue != itsLifeValue) {
        itsLifeValue = theLifeValue;
        // The bar's x is the percent minus 100, so 100 gives 0 and 40 gives -60.
        itsLifeBarPosition.x = itsLifeValue - 100;
        itsLifeBar.localPosition = itsLifeBarPosition;
        itsLifeText.text = itsLifeValue.ToString("D");
      }

      if (theRepairValue != itsRepairValue) {
        itsRepairValue = theRepairValue;
        itsRepairBarPosition.x = itsRepairValue - 100;
        itsRepairBar.localPosition = itsRepairBarPosition;
        itsRepairText.text = itsRepairValue.ToString("D");
      }

      if (theAlartPhase != itsAlartPhase) {
        // The sound loop starts or stops only when the alarm's on/off state flips. Going from ON1
        // to ON2 keeps a single loop running while the color still changes.
        if (itsAlartFlag[(int)theAlartPhase] != itsAlartFlag[(int)itsAlartPhase]) {
          if (itsAlartFlag[(int)theAlartPhase]) {
            StartCoroutine(AlartSequence());
          }
          else {
            // Stops every coroutine on this component; AlartSequence is the only one it starts.
            StopAllCoroutines();
          }
        }
        itsLifeStatus.color = itsStatusColor[(int)theAlartPhase];

        itsAlartPhase = theAlartPhase;
      }
    }
    else {
      if (itsAlartFlag[(int)itsAlartPhase]) {
        StopAllCoroutines();
      }

      DisplayStop();
    }
  }

  /// <summary>
  /// Needs an AudioSource on this object and replays it every half second until stopped.
  /// </summary>
  private IEnumerator AlartSequence()
  {
    AudioSource theAudio = GetComponent<AudioSource>();

    while (true) {
      theAudio.Play();
      yield return new WaitForSeconds(0.5f);
    }
  }

  public void DisplayStart()
  {
    Image theLifeBarImage = itsLifeBar.GetComponent<Image>();
    Image theRepairBarImage = itsRepairBar.GetComponent<Image>();

    itsLifeStatus.sprite = GameSpriteProvider2.GetLifeStatus();
    itsLifeStatus.color = itsStatusColor[0];
    itsLifeStatus.enabled = true;

    theLifeBarImage.sprite = GameSpriteProvider2.GetLifeBar();
    theLifeBarImage.enabled = true;

    theRepairBarImage.sprite = GameSpriteProvider2.GetLifeBar();
    theRepairBarImage.enabled = true;

    itsActiveFlag = true;
    InvokeRepeating("DisplayStatus", 0.3f, 0.1f);
  }

  public void DisplayStop()
  {
    // The flag makes a second call do nothing.
    if (itsActiveFlag) {
      CancelInvoke();
      StopAllCoroutines();

      itsActiveFlag = false;
      itsAlartPhase = enumAlartPhase.OFF;
      // Setting -1 makes the next poll after a restart redraw the bars and text for any
      // non-negative percent.
      itsLifeValue = -1;
      itsRepairValue = -1;

      itsLifeText.text = "";
      itsRepairText.text = "";

      itsLifeStatus.enabled = false;
      itsLifeBar.GetComponent<Image>().enabled = false;
      itsRepairBar.GetComponent<Image>().enabled = false;
    }
  }
}
