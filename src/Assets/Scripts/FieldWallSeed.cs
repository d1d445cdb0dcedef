/*
 * Map seed for a wall piece, holding area values for its back, left, right and front faces plus a
 * front type and a double-side flag. It passes these to the wall setup once it is replaced by the
 * wall prefab.
 */
using UnityEngine;

public class FieldWallSeed : FieldMapSeed
{
    private enum enumWallFrontType{
        NORMAL,
        PLACARD,
        DOOR
    }

    [SerializeField]
    private int itsBack;
	[SerializeField]
    private int itsLeft;
	[SerializeField]
    private int itsRight;
	[SerializeField]
    private int itsFront;
	[SerializeField]
    private enumWallFrontType itsFrontType;
	[SerializeField]
    private bool itsDoubleSideFlag;
    private static GameObject itsPrefab;

    protected override GameObject RefPrefab(){ return itsPrefab; }

    public static void SetPrefab(GameObject thePrefab){ itsPrefab = thePrefab; }

	protected override void Wakeup(GameObject theMapObject)
    {
        // The front type is passed as its enum position: NORMAL 0, PLACARD 1, DOOR 2.
        theMapObject.GetComponent<FieldWallSetup>().Setup(itsBack,itsLeft,itsRight,itsFront,(int)itsFrontType,itsDoubleSideFlag);
    }
}
