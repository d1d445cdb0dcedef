/*
 * Drives an NPC through the BillboardCharacterMotor step hooks. SetMove records a direction, a
 * step count and a completion callback. StartStep then either turns toward that direction or
 * starts one move, and EndStep fires the callback once the count reaches zero while the NPC faces
 * that way.
 */
using System;
using UnityEngine;

public class NpcMotor : BillboardCharacterMotor
{
  private int itsMoveDirection = -1;
  private int itsMoveStep;
  private bool itsBusyFlag;
  private Action itsDoneSignal;

  protected override void StartStep()
  {
    if(itsBusyFlag)
    {
      if(itsMoveDirection == RefDirection())
      {
        itsMoveStep--;
        StartMove(itsMoveTable[itsMoveDirection]);
      }
      else
      {
        SetDirection(itsMoveDirection);
      }
    }
  }

  protected override void EndStep()
  {
    if(itsBusyFlag && itsMoveStep == 0 && itsMoveDirection == RefDirection())
    {
      itsBusyFlag = false;
      itsDoneSignal();
    }
  }

  public void SetMove(int theMoveDirection, int theMoveStep, Action theDoneSignal)
  {
    // Only one move runs at a time: a call made while busy is logged and dropped, and the first
    // callback is kept.
    if(!itsBusyFlag)
    {
      itsMoveDirection = theMoveDirection;
      itsMoveStep = theMoveStep;
      itsDoneSignal = theDoneSignal;
      itsBusyFlag = true;
    }
    else
    {
      LogHandler.DisplayLog("ERR: NpcMotor SetMove already busy.");
    }
  }

  public void Arrive()
  {
    Appear();
  }

  public void Hide()
  {
    Disappear();
  }

  public void Teleport(int thePosX, int thePosZ, int theDirection)
  {
    SetPosition(thePosX, thePosZ);
    SetDirection(theDirection);
    ResetStandbyDirection();
  }

  public void DialogStart(int theDirection)
  {
    // Turns to the opposite of theDirection in a four-value compass; for example, 1 becomes 3.
    SetDirection((theDirection + 2) % 4);
  }

  public void DialogEnd()
  {
    ResetDirection();
  }
}
