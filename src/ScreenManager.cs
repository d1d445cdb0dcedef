/*
 * Keeps the game at a fixed design aspect. It polls the window size, computes an aspect scale
 * (current aspect divided by design aspect) and pushes it to every registered ScreenManagerCamera.
 * Static calls resize the window, go full screen, or snap the window to whole multiples of the
 * design ratio. All of this state is static, so these calls read the values set by the most
 * recently awakened instance. After a size change the polling speeds up, and once the size has
 * stayed the same for 0.5 s the check count rises and the update delegate fires.
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour
{
    [SerializeField]
    Vector2Int  itsStandardSize;

    /// <summary>
    /// 1.0 means the window matches the design aspect; above 1 the window is wider, below 1 it is
    /// taller.
    /// </summary>
    static float   itsAspectScale = 0.0f;
    static int		itsCheckCount = 0;
    static int      itsBaseWidth;
    static int      itsBaseHeight;
    /// <summary>
    /// Smallest integer width and height with the design ratio, e.g. 1920x1080 gives 16x9.
    /// </summary>
    static int      itsUnitWidth;
    static int      itsUnitHeight;
    /// <summary>
    /// -1 selects the native full-screen resolution, 0 the design size, and n of 1 or more a whole
    /// number of units rounded down to a multiple of n.
    /// </summary>
    static int      itsFitScale = 1;
    static int      itsCurrentWidth;
    static int      itsCurrentHeight;
    static Resolution  itsScreenResolution;
    static bool     itsFullscreenFlag = false;

    Camera          itsCamera;
    float           itsCurrentAspect;
    float           itsBaseAspect;
    static System.Action   itsUpdateSignal = null;

    void Awake()
    {
        itsCamera		 = GetComponent<Camera>();

        itsBaseWidth	 = itsStandardSize.x;
        itsBaseHeight	 = itsStandardSize.y;
        // Aspects are stored as 90 × width ÷ height; the factor cancels out in the scale ratio.
        itsBaseAspect    = 90.0f * itsBaseWidth / itsBaseHeight;
        var gcm          = GCM( itsBaseHeight, itsBaseWidth );
        itsUnitWidth     = itsBaseWidth / gcm;
        itsUnitHeight    = itsBaseHeight / gcm;
        itsCurrentWidth  = itsStandardSize.x;
        itsCurrentHeight = itsStandardSize.y;
        itsScreenResolution = Screen.currentResolution;
        SetupAspect();
        // Empties the static camera registry, so only cameras that register afterwards, in their
        // Start, get aspect updates.
        ScreenManagerCamera.ResetCameras();
    }

    System.Collections.IEnumerator Start()
    {
        var theCheckInterval = 0.1f;
        var theCheckTime = float.PositiveInfinity;

        // Keeps this camera at a lower depth than the main camera, so the main camera draws over
        // it.
        if( Camera.main.depth <= itsCamera.depth )
        {
            itsCamera.depth = Camera.main.depth - 1.0f;
            if( Application.isEditor )
            {
                print( "ScreenManager: Depth adjusted." );
            }
        }

        // A window smaller than half the design size on either axis is reset to the design size.
        if( Screen.width < itsBaseWidth / 2 || Screen.height < itsBaseHeight / 2 )
        {
            ResetWindow();
        }

        while( true )
        {
            // Full screen that was entered other than through FullScreenWindow is re-applied at
            // the fit scale's resolution.
            if( Screen.fullScreen && ( ! itsFullscreenFlag ) )
            {
                FullScreenWindow();
            }
            else if( itsCurrentWidth != Screen.width || itsCurrentHeight != Screen.height )
            {
                itsCurrentWidth = Screen.width;
                itsCurrentHeight = Screen.height;
                SetupAspect();
                ScreenManagerCamera.ChangeAllAspect( itsAspectScale );
                theCheckInterval = 0.05f;       // Check frequently to correct aspect
                // Each further change pushes the settle time another 0.5 s ahead.
                theCheckTime = Time.time + 0.5f;
            }
            else if( theCheckTime < Time.time )
            {
                // Reached 0.5 s after the last size change: polling slows down again and listeners
                // are notified.
                itsCheckCount++;
                theCheckInterval = 0.1f;
                theCheckTime = float.PositiveInfinity;
                if( null != itsUpdateSignal )
                {
                    itsUpdateSignal();
                }
            }
            itsScreenResolution = Screen.currentResolution;
            yield return new WaitForSeconds( theCheckInterval );
        }
    }

    void SetupAspect()
    {
        // Fix Current Aspect
        itsCurrentAspect = 90.0f * itsCurrentWidth / itsCurrentHeight;

        // Re-Scale Camera
        itsAspectScale = itsCurrentAspect / itsBaseAspect;
        // This camera is enabled only while the window's aspect differs from the design aspect.
        if( itsAspectScale == 1.0f )
        {
            if( itsCamera )
            {
                itsCamera.enabled = false;
            }
        }
        else
        {
            if( itsCamera )
            {
                itsCamera.enabled = true;
            }
        }
    }

    public static int RefCheckCount()
    {
        return itsCheckCount;
    }

    public static float GetAspectScale()
    {
        return itsAspectScale;
    }

    public static Vector2Int GetCurrentSize()
    {
        return new Vector2Int( itsCurrentWidth, itsCurrentHeight );
    }

    public static bool RefFullScreen()
    {
        return Screen.fullScreen;
    }

    public static void FullScreenWindow()
    {
        FullScreenWindow( itsFitScale );
    }

    public static void FullScreenWindow( int theFitScale )
    {
        switch( theFitScale )
        {
            case -1:
                Screen.SetResolution( itsScreenResolution.width, itsScreenResolution.height, true );
                itsFullscreenFlag = true;
                break;
            case 0:
                Screen.SetResolution( itsBaseWidth, itsBaseHeight, true );
                itsFullscreenFlag = true;
                break;
            default:
                {
                    // Integer division floors the unit count to a multiple of theFitScale; e.g.
                    // 2560x1440 with 16x9 units and fit 3 gives 159 units each way, so 2544x1431.
                    var scaleX = itsScreenResolution.width / itsUnitWidth / theFitScale * theFitScale;
                    var scaleY = itsScreenResolution.height / itsUnitHeight / theFitScale * theFitScale;
                    Screen.SetResolution( itsUnitWidth * scaleX, itsUnitHeight * scaleY, true );
                    itsFullscreenFlag = true;
                }
                break;
        }
    }

    public static void ResizeWindow( Vector2Int theValue )
    {
        Screen.SetResolution( theValue.x, theValue.y, false );
        itsFullscreenFlag = false;
    }

    public static void ResetWindow()
    {
        Screen.SetResolution( itsBaseWidth, itsBaseHeight, false );
        itsFullscreenFlag = false;
    }

    public static void FitWindow()
    {
        FitWindow( itsFitScale );
    }

    public static void FitWindow( int theFitScale )
    {
        // Runs only when the aspect is off, or when a fit scale above 1 asks for rounding.
        if( ( itsAspectScale != 1.0f ) || ( 1 < theFitScale ) )
        {
            // The limiting axis sets the whole-unit scale: a wider window uses its height,
            // otherwise its width is used; e.g. 2560x1080 at 16x9 gives 1080/9 = 120, so
            // 1920x1080.
            var minScale = 1.0f < itsAspectScale ? itsCurrentHeight / itsUnitHeight : itsCurrentWidth / itsUnitWidth;
            minScale = minScale / theFitScale * theFitScale;
            Screen.SetResolution( itsUnitWidth * minScale, itsUnitHeight * minScale, Screen.fullScreen );
        }
    }

    public static bool GetFitState()
    {
        return GetFitState( itsFitScale );
    }

    public static bool GetFitState( int theFitScale )
    {
        bool fitFlag = true;
        // The window counts as fitted when the aspect matches exactly and, for a fit scale above
        // 1, both pixel sizes are divisible by it.
        if( 1.0f != itsAspectScale )
        {
            fitFlag = false;
        }
        else if( 1 < theFitScale )
        {
            if( 0 < ( itsCurrentWidth % theFitScale ) || 0 < ( itsCurrentHeight % theFitScale ) )
            {
                fitFlag = false;
            }
        }
        return fitFlag;
    }

    /// <summary>
    /// Greatest common divisor by Euclid's method, taking the larger value mod the smaller; e.g.
    /// (1080, 1920) gives 120.
    /// </summary>
    static int GCM( int theValue1, int theValue2 )
    {
        int returnValue = 0;
        if( theValue2 < theValue1 )
        {
            var temp = theValue1;
            theValue1 = theValue2;
            theValue2 = temp;
        }
        var rem = theValue2 % theValue1;
        if( 0 < rem )
        {
            returnValue = GCM( rem, theValue1 );
        }
        else
        {
            returnValue = theValue1;
        }
        return returnValue;
    }

    public static void SetFitScale( int theValue )
    {
        itsFitScale = theValue;
    }

    public static void SetUpdateDelegate( System.Action theUpdateSignal )
    {
        itsUpdateSignal = theUpdateSignal;
    }

    void OnDestroy()
    {
        // Drops the static delegate so that it does not outlive this instance.
        itsUpdateSignal = null;
    }
}
