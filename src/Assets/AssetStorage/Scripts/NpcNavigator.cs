/*
 * Gives subclasses one-call compass moves and facing helpers. They forward to the NpcMotor on the
 * same GameObject, which Awake fetches.
 */
using System;
using UnityEngine;

public class NpcNavigator : MonoBehaviour
{
  private NpcMotor itsMotor;

  private void Awake()
  {
    itsMotor = GetComponent<NpcMotor>();
  }

  /// <summary>
  /// Every Step call goes to NpcMotor.SetMove, so a step issued before the previous one signals
  /// completion is logged and ignored.
  /// </summary>
  protected void StepNorth(int theStep, Action theStopSignal)
  {
    itsMotor.SetMove(Compass.NORTH, theStep, theStopSignal);
  }

  protected void StepEast(int theStep, Action theStopSignal)
  {
    itsMotor.SetMove(Compass.EAST, theStep, theStopSignal);
  }

  protected void StepSouth(int theStep, Action theStopSignal)
  {
    itsMotor.SetMove(Compass.SOUTH, theStep, theStopSignal);
  }

  protected void StepWest(int theStep, Action theStopSignal)
  {
    itsMotor.SetMove(Compass.WEST, theStep, theStopSignal);
  }

  protected void FixDirection()
  {
    itsMotor.ResetStandbyDirection();
  }

  protected int RefFaceDirection()
  {
    return itsMotor.RefDirection();
  }

  protected void GoOut()
  {
    itsMotor.Hide();
  }
}
