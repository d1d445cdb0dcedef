/*
 * Opens a pair of sliding door leaves when the player stands near and faces the door, and closes
 * them once the player steps away or turns. The sprites, the player and the player's motor are
 * static, shared by every door and set by Setup, which must run before any door starts. Each door
 * runs one endless coroutine that polls the player, checking less often when the player is far
 * away.
 */
using System.Collections;
using UnityEngine;

public class SideDoorMotor : MonoBehaviour
{
    [SerializeField]
    private int itsArea;
   
    private static readonly Vector3 itsClosePosition = new Vector3(0.0f,0.0f,0.0f);
    private static readonly Vector3 itsOpenPositionL = new Vector3(-0.5f,0.0f,0.0f);
    private static readonly Vector3 itsOpenPositionR = new Vector3(0.5f,0.0f,0.0f);

    private Transform itsLeftDoor;
    private Transform itsRightDoor;
    private static Sprite[] itsSprites;
    private static Transform itsPlayer;
    private static BillboardCharacterMotor itsPlayerMotor;

    private void Start()
    {
        Transform theTransform = transform.Find("DoorMask");
		itsLeftDoor = theTransform.Find("LeftDoor");
		itsRightDoor = theTransform.Find("RightDoor");
        // The mask always uses area 5's sprite at offset 10; the leaves use offsets 10 and 11 of
        // this door's area, e.g. area 2 gives 34 and 35.
        theTransform.GetComponent<SpriteMask>().sprite = itsSprites[5*12+10];
        itsLeftDoor.GetComponent<SpriteRenderer>().sprite = itsSprites[itsArea*12+10];
        itsRightDoor.GetComponent<SpriteRenderer>().sprite = itsSprites[itsArea*12+11];
    	StartCoroutine(DoorSequence());
	}

    private IEnumerator DoorSequence()
    {
        Transform theTransform = transform;
        // A random wait of 2 to 3 s staggers the doors' first checks.
        yield return new WaitForSeconds(Random.Range(2.0f,3.0f));
        while(true){
            float theRate;
            Vector3 theDiff = itsPlayer.position - theTransform.position;
            float theLength = theDiff.magnitude;
            // The door opens within 0.8 units when the player's direction is 3 with the player on
            // the +x side, or 1 with the player on the -x side.
            if ((theLength < 0.8f) && itsPlayerMotor.RefDirection() == ((0.0f < theDiff.x)? 3 : 1) ){
                Vector3 theEndPositionL = itsClosePosition;
                Vector3 theEndPositionR = itsClosePosition;
                theRate = 0.0f;
                AudioClipPlayer1.PlayDoor();
                itsLeftDoor.localPosition = theEndPositionL;
                itsRightDoor.localPosition = theEndPositionR;
                yield return null;
                while(true){
            		yield return null;
                    // The rate rises by 8 per second, so opening takes about 1/8 s as each leaf
                    // slides 0.5 out; the last step is skipped and the open positions are set
                    // exactly.
                    theRate += 8.0f*Time.deltaTime;
                    if (1.0f<=theRate) break;
                    theEndPositionL.x = -0.5f*theRate;
                    itsLeftDoor.localPosition = theEndPositionL;
                    theEndPositionR.x = 0.5f*theRate;
                    itsRightDoor.localPosition = theEndPositionR;
                }
                itsLeftDoor.localPosition = itsOpenPositionL;
                itsRightDoor.localPosition = itsOpenPositionR;
            	yield return new WaitForSeconds(0.1f);
                while(true){
                    theDiff = itsPlayer.position - theTransform.position;
                    theLength = theDiff.magnitude;
                    // Within 0.4 units the door stays open; beyond that, it closes once the player
                    // turns away or moves past 0.8.
                    if (0.4f<theLength && (itsPlayerMotor.RefDirection() != ((0.0f < theDiff.x)? 3 : 1)
                    || 0.8f<theLength)) break;
                    yield return null;
                }
            	yield return new WaitForSeconds(0.1f);
                // The two vectors swap roles here: the left leaf follows theEndPositionR from -0.5
                // back to 0, and the right leaf follows theEndPositionL from 0.5 back to 0.
                theEndPositionL = itsOpenPositionR;
                theEndPositionR = itsOpenPositionL;
                theRate = 0.0f;
                AudioClipPlayer1.PlayDoor();
                itsLeftDoor.localPosition = theEndPositionR;
                itsRightDoor.localPosition = theEndPositionL;
                yield return null;
                while(true){
            		yield return null;
                    theRate += 8.0f*Time.deltaTime;
                    if (1.0f<=theRate) break;
                    theEndPositionR.x = -0.5f*(1.0f - theRate);
                    itsLeftDoor.localPosition = theEndPositionR;
                    theEndPositionL.x = 0.5f*(1.0f - theRate);
                    itsRightDoor.localPosition = theEndPositionL;
                }
                itsLeftDoor.localPosition = itsClosePosition;
                itsRightDoor.localPosition = itsClosePosition;
            	yield return new WaitForSeconds(0.1f);
            }else{
                // When the player is far off, the wait grows with distance, e.g. at 5 units it
                // waits (5 - 2.5)*0.2 = 0.5 s; within 3 units it checks every frame.
                if (3.0f<theLength){
                    yield return new WaitForSeconds((theLength - 2.5f)*0.2f);
                    continue;
                }else
            	    yield return null;
            }
        }
    }

    public static void Setup(Sprite[] theSprites,Transform thePlayer)
    {
        itsSprites = theSprites;
        itsPlayer = thePlayer;
        // The player must carry a BillboardCharacterMotor, whose RefDirection the doors compare
        // with 1 and 3.
        itsPlayerMotor = thePlayer.GetComponent<BillboardCharacterMotor>();
    }
}
