/*
 * Sets a spawned floor tile's sprite and rotation once, then removes itself.
 */
using UnityEngine;

public class FieldFloorSetup : MonoBehaviour
{
    private static readonly int[] itsWallTableP = new int[] { 0,1,1,2,1,3,2,4,1,2,3,4,2,4,4,0 };
    private static readonly int[] itsWallTableR = new int[] { 0,90,180,180,270,90,270,270,0,90,0,180,0,90,0,0 };

    public void Setup(int theArea,bool theWallN,bool theWallE,bool theWallS,bool theWallW)
    {
        Transform theFloor = transform.Find("Floor");

		int theSpriteIndex;
		if (theArea < 0){
			// A negative area selects a sprite past the area blocks, e.g. -1 gives 60, and the
			// floor is not rotated.
			theSpriteIndex = 59 - theArea;
		}else{
			// The walls form a mask (N 8, E 4, S 2, W 1) that indexes both tables: walls on N and
			// W give 9, which means sprite offset 2 turned 90 degrees.
			int theMapIndex = (theWallN?8:0) + (theWallE?4:0) + (theWallS?2:0) + (theWallW?1:0);
			Vector3 theRotation = new Vector3(90.0f,0.0f,itsWallTableR[theMapIndex]);
			theSpriteIndex = theArea*12 + itsWallTableP[theMapIndex];
			theFloor.localEulerAngles = theRotation;
		}
		theFloor.GetComponent<SpriteRenderer>().sprite = GameSpriteProvider1.GetMap()[theSpriteIndex];
		Destroy(this);
    }
}
