/*
 * Map seed for a floor tile, holding its area and which of its north, east, south and west sides
 * have walls; once replaced by the floor prefab, it passes these to the floor setup.
 */
using UnityEngine;

public class FieldFloorSeed : FieldMapSeed
{
    [SerializeField]
    private int itsArea;
	[SerializeField]
    private bool itsWallN;
	[SerializeField]
    private bool itsWallE;
	[SerializeField]
    private bool itsWallS;
	[SerializeField]
    private bool itsWallW;
    private static GameObject itsPrefab;

    protected override GameObject RefPrefab(){ return itsPrefab; }

    public static void SetPrefab(GameObject thePrefab){ itsPrefab = thePrefab; }

    protected override void Wakeup(GameObject theMapObject)
    {
        theMapObject.GetComponent<FieldFloorSetup>().Setup(itsArea,itsWallN,itsWallE,itsWallS,itsWallW);
    }
}
