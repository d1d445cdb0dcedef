/*
 * Polls the player's distance after a random 2 to 3 second delay. It fires the enter callback when
 * the player is within 0.5 and facing NORTH, and the exit callback when within 0.5 and facing
 * SOUTH. SetDelegate must be called before the player first reaches the trigger.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChamberTrigger : MonoBehaviour
{
  [SerializeField] private Transform itsPlayer;

  private Action itsEnterSignal;
  private Action itsExitSignal;

  private void Start()
  {
    StartCoroutine(TriggerSequence());
  }

  private IEnumerator TriggerSequence()
  {
    var theTransform = transform;
    var itsPlayerMotor = itsPlayer.GetComponent<BillboardCharacterMotor>();
    var theEnterFlag = false;

    yield return new WaitForSeconds(UnityEngine.Random.Range(2f, 3f));

    while(true)
    {
      float theDistance = (itsPlayer.position - theTransform.position).magnitude;
      if(theDistance < 0.5f)
      {
        var theDirection = itsPlayerMotor.RefDirection();
        // The flag alternates the two callbacks, so standing in range never repeats the same one.
        if(theEnterFlag)
        {
          if(theDirection == Compass.SOUTH)
          {
            theEnterFlag = false;
            itsExitSignal();
          }
        }
        else
        {
          if(theDirection == Compass.NORTH)
          {
            theEnterFlag = true;
            itsEnterSignal();
          }
        }
      }
      // Beyond 3, the next check waits (distance - 2.5) * 0.2 seconds.
      if(3f < theDistance)
      {
        yield return new WaitForSeconds((theDistance - 2.5f) * 0.2f);
      }
      else
      {
        yield return null;
      }
    }
  }

  public void SetDelegate(Action theEnterSignal, Action theExitSignal)
  {
    itsEnterSignal = theEnterSignal;
    itsExitSignal = theExitSignal;
  }
}
