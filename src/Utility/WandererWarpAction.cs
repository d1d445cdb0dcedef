/*
 * Plays a warp effect on this object and then destroys it. StartWarp moves the object to z = -5,
 * swaps its sprite to the warp sprite and starts a coroutine. The coroutine plays the AudioSource
 * and fades the sprite in, calls the supplied peak callback and waits 0.2 s. It then fades the
 * sprite out and destroys the GameObject.
 */
using System;
using System.Collections;
using UnityEngine ;

public class WandererWarpAction : MonoBehaviour
    {
    public void StartWarp ( 
            Action thePeakSignal 
            )
        {
        Vector3             thePosition ;
        SpriteRenderer      theRenderer ;

        thePosition         = transform.position ;
        theRenderer =
            GetComponent<SpriteRenderer> ( ) ;

        thePosition.z       = -5.0f ;
        transform.position     = thePosition ;

        theRenderer.sprite  = GameSpriteProvider2.GetWarp() ;
        StartCoroutine ( WarpSequence ( theRenderer, thePeakSignal ) ) ;
        }

    private IEnumerator WarpSequence ( 
            SpriteRenderer  theRenderer, Action thePeakSignal 
            )
        {
        Color   theColor    = new Color ( 1.0f, 1.0f, 1.0f, 0.0f ) ;
        float   theAlpha    = 0.0f ;
        yield return null ;

        GetComponent<AudioSource>().Play ( ) ;
        while ( theAlpha < 1.0f )
            {
            theAlpha        += Time.deltaTime ;
            // Alpha rises by deltaTime each frame, so each fade lasts about one second, which is
            // about 60 frames at 60 fps; Min keeps the final step from exceeding 1.
            theColor.a      = Mathf.Min ( theAlpha, 1.0f ) ;
            theRenderer.color   = theColor ;
            yield return null ;
            }

        // thePeakSignal must be non-null; it runs when the sprite is fully opaque.
        thePeakSignal() ;
        yield return new WaitForSeconds ( 0.2f ) ;

        theAlpha    = 1.0f ;
        while ( 0.0f < theAlpha )
            {
            theAlpha        -= Time.deltaTime ;
            theColor.a      = Mathf.Max ( theAlpha, 0.0f ) ;
            theRenderer.color   = theColor ;
            yield return null ;
            }

        Destroy ( gameObject ) ;
        }

    }
