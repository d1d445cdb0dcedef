/*
 * Map seed for a corner tile; once replaced by the shared corner prefab, it passes its area,
 * direction and double-side flag to that prefab's corner setup.
 */
using UnityEngine;

public class FieldCornerSeed : FieldMapSeed
{
    private enum enumCornerDirection{
        NE,
        SE,
        SW,
        NW,
    }
    
    [SerializeField]
    private int itsArea;
	[SerializeField]
    private enumCornerDirection itsDirection;
	[SerializeField]
    private bool itsDoubleSideFlag;
    private static GameObject itsPrefab;

    protected override GameObject RefPrefab(){ return itsPrefab; }

    public static void SetPrefab(GameObject thePrefab){ itsPrefab = thePrefab; }

    protected override void Wakeup(GameObject theMapObject)
    {
        // The direction is passed as its enum position, NE 0 through NW 3.
        theMapObject.GetComponent<FieldCornerSetup>().Setup(itsArea,(int)itsDirection,itsDoubleSideFlag);
    }
}
