/*
 * Switches the hardware cursor to a texture chosen by index, the index being the target type sent
 * by MouseClickDispatcher. On the first call it builds the active texture set from the Windows
 * array or from the other array. After that it calls Cursor.SetCursor only when the index changes,
 * and a negative index restores the system cursor.
 */
using UnityEngine;

public class MouseCursorManager : MonoBehaviour
{
    [SerializeField]
    Texture2D[] itsCursorM;
    [SerializeField]
    Texture2D[] itsCursorW;
    [SerializeField]
    Vector2[]   itsHotspot;

    Texture2D[] itsCursor;
    readonly Vector2 itsDefaultHotspot = new Vector2( 0.0f, 0.0f );
    int         itsCurrentCursor = -1;
    int			itsCursorCount;
    readonly CursorMode itsCursorMode = CursorMode.Auto;

    public void SetCursor( int theCursorIndex )
    {
        // Lazy setup takes the count from itsCursorM, so itsCursorW and itsHotspot need at least
        // as many entries.
        if( 0 == itsCursorCount )
        {
            itsCursorCount = itsCursorM.Length;
            itsCursor = new Texture2D[itsCursorCount];
            for( var i = 0; i < itsCursorCount; i++ )
            {
                if( Application.platform == RuntimePlatform.WindowsPlayer )
                {
                    itsCursor[i] = itsCursorW[i];
                }
                else
                {
                    itsCursor[i] = itsCursorM[i];
                }
            }
        }
        if( theCursorIndex != itsCurrentCursor )
        {
            itsCurrentCursor = theCursorIndex;
            if( 0 <= itsCurrentCursor )
            {
                Cursor.SetCursor( itsCursor[itsCurrentCursor], itsHotspot[ itsCurrentCursor ], itsCursorMode );
            }
            else
            {
                Cursor.SetCursor( null, itsDefaultHotspot, itsCursorMode );
            }
        }
    }
}
