/*
 * Reports the target's coordinates and distance from the origin as text. Once NavStart runs, the
 * text refreshes every 0.1 seconds after a 0.5 second delay.
 */
using UnityEngine;
using TMPro;

public class NavInfoDisplay : MonoBehaviour
{
  [SerializeField]
  private Transform itsTarget;

  private TextMeshProUGUI itsText;

  private void Awake()
  {
    itsText = transform.Find("NavInfo").GetComponent<TextMeshProUGUI>();
  }

  private void DisplayInfo()
  {
    if (itsTarget) {
      Vector3 thePosition = itsTarget.position;

      // Values are shown at ten times world units: position (3, 4) gives x.30 y.40 r.50. At 15000
      // world units or more, the text reads out of range.
      float dx = thePosition.x * 10;
      float dy = thePosition.y * 10;
      float r = Mathf.Sqrt((dx * dx) + (dy * dy));

      if (r < 150000) {
        int x = Mathf.RoundToInt(dx);
        int y = Mathf.RoundToInt(dy);
        int range = Mathf.RoundToInt(r);

        itsText.text = "x." + x.ToString() + "  y." + y.ToString() + "  r." + range.ToString();
      }
      else {
        itsText.text = "Out of range.";
      }
    }
    else {
      // A destroyed target tests false, so polling stops after one report.
      CancelInvoke();
      itsText.text = "Player is lost.";

      LogHandler.DisplayLog("NavInfoDisplay: Player is lost.");
    }
  }

  public void NavStart()
  {
    InvokeRepeating("DisplayInfo", 0.5f, 0.1f);
  }

  public void NavStop()
  {
    CancelInvoke();
    itsText.text = "";
  }
}
