/*
 * Letterboxes or pillarboxes a camera to the design aspect. Each instance registers in a static
 * list in Start, and ScreenManager pushes the aspect scale to all of them through ChangeAllAspect.
 * The camera's original viewport rect is kept as a base and placed inside the centred fitted area.
 */
using UnityEngine;

public class ScreenManagerCamera : MonoBehaviour
{
    /// <summary>
    /// Room for ten registered cameras; ResetCameras empties it.
    /// </summary>
    static ScreenManagerCamera[]    itsInstances = new ScreenManagerCamera[10];
    static int                      itsInstanceCount = 0;

    Camera  itsCamera;
    Rect    itsCameraRect;
    Rect    itsBaseRect;
    float   itsAspectScale;

    void Awake()
    {
        itsCamera		 = GetComponent<Camera>();
        itsCameraRect    = itsCamera.rect;
        // The base rect starts as the inspector viewport and is replaced by ChangeRect, which
        // reapplies the last scale.
        itsBaseRect      = itsCameraRect;
    }

    void Start()
    {
        itsInstances[itsInstanceCount] = this;
        itsInstanceCount++;
        itsAspectScale = ScreenManager.GetAspectScale();
        ChangeAspect( itsAspectScale );
    }

    public void ChangeRect( Rect theValue )
    {
        itsBaseRect = theValue;
        ChangeAspect( itsAspectScale );
    }

    public static void ChangeAllAspect( float theScale )
    {
        if( 0 < itsInstanceCount )
        {
            for( int i = 0; i < itsInstanceCount; i++ )
            {
                itsInstances[i].ChangeAspect( theScale );
            }
        }
    }

    void ChangeAspect( float theScale )
    {
        itsAspectScale = theScale;
        if( itsAspectScale == 1.0f )
        {
            // At scale 1, the base rect is used unchanged.
            itsCameraRect = itsBaseRect;
        }
        else
        {
            // Wider window: full height, with the width shrunk and centred; e.g. scale 1.333 gives
            // width 0.75 and x 0.125.
            if( 1.0f < itsAspectScale )
            {
                itsCameraRect.y = 0.0f;
                itsCameraRect.height = 1.0f;
                itsCameraRect.width = 1.0f / itsAspectScale;
                itsCameraRect.x = ( 1.0f - itsCameraRect.width ) / 2.0f;
            }
            else
            {
                // Taller window: full width, with the height equal to the scale and centred.
                itsCameraRect.x = 0.0f;
                itsCameraRect.width = 1.0f;
                itsCameraRect.height = itsAspectScale;
                itsCameraRect.y = ( 1.0f - itsCameraRect.height ) / 2.0f;
            }
            // A partial base rect is placed proportionally inside the fitted area; e.g. base x 0.5
            // and width 0.5 in the area above give x 0.5 and width 0.375.
            if( itsBaseRect != new Rect( 0.0f, 0.0f, 1.0f, 1.0f ) )
            {
                itsCameraRect.x = itsCameraRect.x + itsBaseRect.x * itsCameraRect.width;
                itsCameraRect.y = itsCameraRect.y + itsBaseRect.y * itsCameraRect.height;
                itsCameraRect.width = itsCameraRect.width * itsBaseRect.width;
                itsCameraRect.height = itsCameraRect.height * itsBaseRect.height;
            }
        }
        itsCamera.rect = itsCameraRect;
    }

    public static void ResetCameras()
    {
        if( 0 < itsInstanceCount )
        {
            for( int i = 0; i < itsInstanceCount; i++ )
            {
                itsInstances[i] = null;
            }
            itsInstanceCount = 0;
        }
    }
}
