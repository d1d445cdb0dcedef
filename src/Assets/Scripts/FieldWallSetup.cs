/*
 * Sets up a spawned wall once: each named face child gets a map sprite chosen by its area value,
 * or is destroyed when that value is -1, then the component removes itself.
 */
using UnityEngine;

public class FieldWallSetup : MonoBehaviour
{
	public void Setup(int theBack,int theLeft,int theRight,int theFront,int theFrontType,bool theDoubleSideFlag)
    {
	    Transform theMapBack = transform.Find("Back");
        Transform theMapRightIn = transform.Find("RightIn");
        Transform theMapRightOut = transform.Find("RightOut");
        Transform theMapFront = transform.Find("Front");
        Transform theMapLeftIn = transform.Find("LeftIn");
        Transform theMapLeftOut = transform.Find("LeftOut");
        Sprite[] theSprites = GameSpriteProvider1.GetMap();

        // -1 means no face; 0 or more picks the area's wall sprite at offset 6 (e.g. area 2 gives
        // 30), and -2 or less picks a sprite past the area blocks at 59 - value (e.g. -2 gives
        // 61).
        if (theBack != -1){
            int theSpriteIndex = (0 <= theBack)? theBack*12 + 6 : 59 - theBack;
            theMapBack.GetComponent<SpriteRenderer>().sprite = theSprites[theSpriteIndex];
            // Double-sided backs have their tint reset to white.
            if (theDoubleSideFlag) theMapBack.GetComponent<SpriteRenderer>().color = Color.white;
        }else{
            Destroy(theMapBack.gameObject);
        }

        if (theLeft != -1){
            int theSpriteIndex = (0 <= theLeft)? theLeft*12 + 6 : 59 - theLeft;
            // A double-sided wall keeps only the outer side face; otherwise the inner and outer
            // faces both show the same sprite.
            if (theDoubleSideFlag){
				Destroy(theMapLeftIn.gameObject);
                theMapLeftOut.GetComponent<SpriteRenderer>().sprite = theSprites[theSpriteIndex];
            }else{
                theMapLeftIn.GetComponent<SpriteRenderer>().sprite = theSprites[theSpriteIndex];
                theMapLeftOut.GetComponent<SpriteRenderer>().sprite = theSprites[theSpriteIndex];
			}
        }else{
            Destroy(theMapLeftIn.gameObject);
            Destroy(theMapLeftOut.gameObject);
        }

        if (theRight != -1){
            int theSpriteIndex = (0 <= theRight)? theRight*12 + 6 : 59 - theRight;
            if (theDoubleSideFlag){
				Destroy(theMapRightIn.gameObject);
                theMapRightOut.GetComponent<SpriteRenderer>().sprite = theSprites[theSpriteIndex];
            }else{
                theMapRightIn.GetComponent<SpriteRenderer>().sprite = theSprites[theSpriteIndex];
                theMapRightOut.GetComponent<SpriteRenderer>().sprite = theSprites[theSpriteIndex];
			}
        }else{
            Destroy(theMapRightIn.gameObject);
            Destroy(theMapRightOut.gameObject);
        }

		if (0 <= theFront){
		    // NORMAL uses offset 6 and the other types use 7 + type, e.g. an area 1 door gives 12
		    // + 9 = 21.
		    theMapFront.GetComponent<SpriteRenderer>().sprite = theSprites[theFront*12 + ((0 < theFrontType)? 7+theFrontType : 6)];
		}else if(theFront < -1){
			theMapFront.GetComponent<SpriteRenderer>().sprite = theSprites[59 - theFront];
		}else{
			Destroy(theMapFront.gameObject);
		}
		Destroy(this);
    }
}
