/*
 * Field corner that turns an incoming movement direction into a diagonal XZ move, using two lookup
 * tables and the corner's own orientation.
 */
using UnityEngine;

public class FieldCornerAction : MonoBehaviour, IFieldObjectAction
{
    [SerializeField] private int itsDirection;
    private static readonly int[] itsCornerTable = new int[16]{
        0, 0, 1, 3,
        0, 1, 1, 2,
        3, 1, 2, 2,
        3, 0, 2, 3 };
    private static readonly Vector3[] itsMoveTable = new Vector3[4]{
        new Vector3(1, 0, 1),
        new Vector3(1, 0, -1),
        new Vector3(-1, 0, -1),
        new Vector3(-1, 0, 1) };

    public Vector3 Encounter(int theDirection)
    {
        // Row itsDirection and column theDirection pick an entry in the 16-entry table. For
        // example, 1 and 2 give index 6, table value 1, and move (1,0,-1). Both values must be 0
        // to 3.
        return itsMoveTable[itsCornerTable[itsDirection * 4 + theDirection]];
    }

    public void SetDirection(int theDirection)
    {
        itsDirection = theDirection;
    }
}
