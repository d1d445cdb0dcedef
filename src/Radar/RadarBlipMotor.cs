/*
 * Keeps a radar blip sprite upright and sets how visible it is. Update resets the rotation to
 * identity every frame, which cancels any turn of the parent. SetMode takes an alpha from a
 * three-entry table indexed by the mode. It also switches the renderer off when entering NONE and
 * back on when leaving it.
 */
using UnityEngine;

public class RadarBlipMotor : MonoBehaviour
    {
    public enum enumRadarBlipMode
        {
        NORMAL = 0, 
        HALF   = 1, 
        NONE   = 2
        } ;

    /// <summary>
    /// Indexed by the enum's integer value, so the order must match the enum: NORMAL 1.0, HALF 0.4,
    /// NONE 0.0.
    /// </summary>
    static private readonly float[] itsAlphaTable =
        {
        1.0f, 0.4f, 0.0f
        } ;

    static private readonly Quaternion itsBaseRotation  = Quaternion.identity ;

    private Transform                   itsTransform;
    private SpriteRenderer              itsRenderer;
    private RadarBlipMotor.enumRadarBlipMode itsMode;

    private void Awake()
        {
        itsTransform   = transform ;
        itsRenderer    = GetComponent<SpriteRenderer>() ;
        }

    private void Update()
        {
        itsTransform.rotation  = RadarBlipMotor.itsBaseRotation ;
        }

    public void SetMode ( 
            RadarBlipMotor.enumRadarBlipMode theMode 
            )
        {
        Color   theColor    = itsRenderer.color ;

        theColor.a  = RadarBlipMotor.itsAlphaTable[(int)theMode] ;
        itsRenderer.color  = theColor ;
        // The renderer's enabled state changes only on a transition into or out of NONE. itsMode
        // starts as NORMAL because the field defaults to 0.
        if ( itsMode < RadarBlipMotor.enumRadarBlipMode.NONE )
            {
            if ( theMode == RadarBlipMotor.enumRadarBlipMode.NONE )
                {
                itsRenderer.enabled    = false ;
                }
            }
        else
            {
            if ( theMode < RadarBlipMotor.enumRadarBlipMode.NONE )
                {
                itsRenderer.enabled    = true ;
                }
            }
        itsMode    = theMode ;
        }

    }
