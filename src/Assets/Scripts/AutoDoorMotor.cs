/*
 * Animates a two-leaf sliding door that opens when the player stands close and faces it, and
 * closes once they step away or turn. The static Setup stores the sprites and player that every
 * door shares, and it must run before any door's Start. Start assigns sprites and launches
 * DoorSequence, a polling coroutine that waits longer between checks the farther away the player
 * is.
 */
using System;
using System.Collections;
using UnityEngine;

public class AutoDoorMotor : MonoBehaviour
{
  [SerializeField] private int itsArea;

  private static readonly Vector3 itsClosePosition = new Vector3(0f, 0f, 0f);
  private static readonly Vector3 itsOpenPositionL = new Vector3(-0.5f, 0f, 0f);
  private static readonly Vector3 itsOpenPositionR = new Vector3( 0.5f, 0f, 0f);

  private Transform itsLeftDoor;
  private Transform itsRightDoor;

  private static Sprite[] itsSprites;
  private static Transform itsPlayer;
  private static BillboardCharacterMotor itsPlayerMotor;

  private void Start()
  {
    var theDoorMaskTransform = transform.Find("DoorMask");
    itsLeftDoor = theDoorMaskTransform.Find("LeftDoor");
    itsRightDoor = theDoorMaskTransform.Find("RightDoor");
    theDoorMaskTransform.GetComponent<SpriteMask>().sprite = itsSprites[70];
    // Each area owns a block of 12 sprites, and the two leaves take its entries 10 and 11; for
    // example, area 2 uses 34 and 35.
    itsLeftDoor.GetComponent<SpriteRenderer>().sprite = itsSprites[(itsArea * 12) + 10];
    itsRightDoor.GetComponent<SpriteRenderer>().sprite = itsSprites[(itsArea * 12) + 11];

    StartCoroutine(DoorSequence());
  }

  private IEnumerator DoorSequence()
  {
    var theTransform = transform;

    yield return new WaitForSeconds(UnityEngine.Random.Range(2f, 3f));

    while(true)
    {
      var theVector = itsPlayer.position - theTransform.position;
      var theDistance = theVector.magnitude;
      if(theDistance < 0.8f)
      {
        // The player must face across the door: SOUTH from the positive-z side, NORTH from the
        // other side.
        var theDirection = (0f < theVector.z) ? Compass.SOUTH : Compass.NORTH;
        if(itsPlayerMotor.RefDirection() == theDirection)
        {
          Vector3 thePositionL = itsClosePosition;
          Vector3 thePositionR = itsClosePosition;
          var theRate = 0f;

          AudioClipPlayer1.PlayDoor();
          itsLeftDoor.localPosition = thePositionL;
          itsRightDoor.localPosition = thePositionR;

          yield return null;

          while(true)
          {
            yield return null;
            // The rate gains 8 per second, so a slide takes about an eighth of a second. The loop
            // exits before drawing rate 1, and the lines after it set the end pose exactly.
            if(1f <= (theRate += 8f * Time.deltaTime))
            {
              break;
            }

            thePositionL.x = -0.5f * theRate;
            itsLeftDoor.localPosition = thePositionL;
            thePositionR.x = 0.5f * theRate;
            itsRightDoor.localPosition = thePositionR;
          }

          itsLeftDoor.localPosition = itsOpenPositionL;
          itsRightDoor.localPosition = itsOpenPositionR;

          yield return new WaitForSeconds(0.1f);

          while(true)
          {
            theVector = itsPlayer.position - theTransform.position;
            theDistance = theVector.magnitude;
            // The door stays open while the player is within 0.4, or within 0.8 and still facing
            // it. It closes once they are past 0.4 and facing away, or past 0.8.
            if(0.4f < theDistance)
            {
              theDirection = (0f < theVector.z) ? Compass.SOUTH : Compass.NORTH;
              if(itsPlayerMotor.RefDirection() != theDirection || 0.8f < theDistance)
              {
                break;
              }
            }
            yield return null;
          }
          yield return new WaitForSeconds(0.1f);

          // thePositionR drives the left leaf and thePositionL drives the right. Each starts from
          // its own side's open position and moves back to zero.
          thePositionR = itsOpenPositionL;
          thePositionL = itsOpenPositionR;
          theRate = 0f;

          AudioClipPlayer1.PlayDoor();
          itsLeftDoor.localPosition = thePositionR;
          itsRightDoor.localPosition = thePositionL;

          yield return null;

          while(true)
          {
            yield return null;
            if(1f <= (theRate += 8f * Time.deltaTime))
            {
              break;
            }

            thePositionR.x = -0.5f * (1f - theRate);
            itsLeftDoor.localPosition = thePositionR;
            thePositionL.x = 0.5f * (1f - theRate);
            itsRightDoor.localPosition = thePositionL;
          }

          itsLeftDoor.localPosition = itsClosePosition;
          itsRightDoor.localPosition = itsClosePosition;

          yield return new WaitForSeconds(0.1f);
          continue;
        }
      }

      // Checks slow down with distance: at 7.5 the wait is (7.5 - 2.5) * 0.2 = 1 second, and
      // within 3 the check runs every frame.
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

  public static void Setup(Sprite[] theSprites, Transform thePlayer)
  {
    itsSprites = theSprites;
    itsPlayer = thePlayer;
    itsPlayerMotor = thePlayer.GetComponent<BillboardCharacterMotor>();
  }
}
