/*
 * Shows a catch effect sprite for a short window after each Catch call. Catch pushes a deadline to
 * 0.2 s from now and, if the effect is idle, enables the renderer. Update keeps the sprite at
 * identity rotation until the deadline passes, then hides it.
 */
using UnityEngine;

public class CatchEffectMotor : MonoBehaviour
    {
    private Transform       itsTransform ;
    private SpriteRenderer  itsRenderer ;
    private float           itsActiveLimit ;
    private bool            itsActiveFlag ;

    private void Start()
        {
        itsTransform   = transform ;
        itsRenderer    = GetComponent<SpriteRenderer>();
        itsRenderer.sprite =
            GameSpriteProvider2.GetCatchEffect();
        }

    private void Update()
        {
        if ( itsActiveFlag )
            {
            if ( Time.time < itsActiveLimit )
                {
                itsTransform.rotation  = Quaternion.identity ;
                }
            else
                {
                itsRenderer.enabled    = false ;
                itsActiveFlag          = false ;
                }
            }
        }

    public void Catch()
        {
        // Calling Catch every frame keeps the effect visible without a break; it disappears 0.2 s
        // after the last call.
        itsActiveLimit = Time.time + 0.2f ;
        if ( ! itsActiveFlag )
            {
            itsTransform.rotation  = Quaternion.identity ;
            itsRenderer.enabled    = true ;
            itsActiveFlag          = true ;
            }
        }

    }
