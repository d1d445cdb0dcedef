/*
 * Shows a lamp's red or green state by rotating it to 180 or 0 degrees about its local X axis.
 */
using UnityEngine;

public class ChamberLampAction : MonoBehaviour
{
  private static readonly Vector3 itsRedEuler = new Vector3(180f, 0f, 0f);
  private static readonly Vector3 itsGreenEuler = new Vector3(0f, 0f, 0f);

  public void TurnRed()
  {
    transform.localEulerAngles = itsRedEuler;
  }

  public void TurnGreen()
  {
    transform.localEulerAngles = itsGreenEuler;
  }
}
