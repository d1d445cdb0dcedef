/*
 * Sets up a spawned corner once: it picks corner and floor sprites for the area, applies an
 * optional tint, sets rotations and passes the direction on, then the component removes itself.
 */
using UnityEngine;

public class FieldCornerSetup : MonoBehaviour
{
    private static readonly bool[] itsTransparentTable = { true, false, false, true };
    private static readonly Color itsTransparentColor = new Color(0.6f,0.6f,0.6f,0.6f);

    public void Setup(int theArea,int theDirection,bool theDoubleSideFlag)
    {
	    Transform theMapCorner = transform.Find("Corner");
        Transform theFloor = transform.Find("Floor");

        SpriteRenderer theCornerRenderer = theMapCorner.GetComponent<SpriteRenderer>();
        SpriteRenderer theFloorRenderer = theFloor.GetComponent<SpriteRenderer>();

		theCornerRenderer.sprite = GameSpriteProvider1.GetMap()[theArea*12 + 7];
		// Directions 0 and 3 are tinted translucent grey unless the corner is double-sided.
		if(!theDoubleSideFlag && itsTransparentTable[theDirection]) theCornerRenderer.color = itsTransparentColor;

		theFloorRenderer.sprite = GameSpriteProvider1.GetMap()[theArea*12 + 5];

		// Odd directions turn the corner -45 degrees and even ones +45; the floor turns (4 -
		// direction)*90, e.g. 270 for direction 1.
		theMapCorner.localEulerAngles = new Vector3(0.0f,(1-(theDirection % 2)*2)*45,0.0f);
		theFloor.localEulerAngles = new Vector3(90.0f,0.0f,(4-theDirection)*90);

		GetComponent<FieldCornerAction>().SetDirection(theDirection);
		Destroy(this);
    }
}
