/*
 * Holds up to ten collected wreck ids and lets the player throw them back out. WreckCatcher
 * reports each pickup to Pickup, which appends the id and fills the matching console slot. At ten,
 * the catcher is switched off and a full-load notice follows. A console button calls ThrowWreck,
 * which runs ThrowSequence: it empties the slot, spawns a wreck behind the object and shifts the
 * later slots down. itsBusyFlag and the console block keep throws from overlapping.
 */
using System.Collections;
using UnityEngine;

public class WreckCollector : MonoBehaviour
    {
    [SerializeField] WreckConsoleManager    itsWreckConsole ;
    [SerializeField] BattleLogManager       itsBattleLog ;
    [SerializeField] GameObject             itsWreckPrefab ;

    private WreckCatcher    itsWreckCatcher ;
    private int             itsWreckCount ;

    private bool            itsActiveFlag ;
    private bool            itsBusyFlag ;

    /// <summary>
    /// Slots 0 to itsWreckCount-1 hold ids in pickup order, and all later slots hold 0.
    /// </summary>
    private int[]           itsCollectWrecks    = new int[10] ;

    private void Awake()
        {
        itsWreckCatcher    = GetComponent<WreckCatcher>() ;
        itsWreckCatcher.SetPickupSignal ( Pickup ) ;

        itsWreckConsole.SetDelegate ( ThrowWreck ) ;

        System.Array.Fill ( itsCollectWrecks, 0 ) ;
        }

    private void Start()
        {
        itsActiveFlag  = true ;
        itsWreckCatcher.SetActive ( true ) ;
        }

    private void Pickup ( 
            int theWreckId 
            )
        {
        // Ids reported once ten are held are ignored.
        if ( itsWreckCount < 10 )
            {
            itsWreckConsole.WreckIn ( itsWreckCount, theWreckId ) ;
            itsCollectWrecks[itsWreckCount]   = theWreckId ;
            itsWreckCount++ ;

            // After the tenth pickup, when the count is 10, the catcher stops scanning until a
            // throw turns it back on.
            if ( 9 < itsWreckCount )
                {
                itsWreckCatcher.SetActive ( false ) ;
                StartCoroutine ( FullLoadInfo ( ) ) ;
                }
            }
        }

    private IEnumerator FullLoadInfo()
        {
        yield return new WaitForSeconds ( 0.1f ) ;
        itsBattleLog.AddLog ( "Full load" ) ;
        yield return new WaitForSeconds ( 0.2f ) ;
        AudioClipPlayer2.PlayFullLoad ( ) ;
        }

    private void ThrowWreck ( 
            int theIndex 
            )
        {
        // Throws are refused after LeaveForHome or LifeEnding and while another throw is still
        // running.
        if ( itsActiveFlag
          && ! itsBusyFlag )
            {
            itsBusyFlag    = true ;
            itsWreckConsole.SetBlock ( true ) ;
            StartCoroutine ( ThrowSequence ( theIndex ) ) ;
            }
        }

    private IEnumerator ThrowSequence ( int theThrowIndex )
        {
        Transform   theTransform = transform ;
        int         theWreckId ;

        // The index comes from a console button. WreckIn and WreckOut make only filled slots
        // interactable.
        theWreckId          = itsCollectWrecks[theThrowIndex] ;
        itsCollectWrecks[theThrowIndex]    = 0 ;
        itsWreckConsole.WreckOut ( theThrowIndex ) ;

        // Waits as long as a ray cast 3.7 units along local -up hits anything; the spawn point at
        // 3.6 lies inside that checked span.
        yield return new WaitWhile ( ()
            =>
                {
                return 
                    Physics.Raycast ( 
                        theTransform.position, 
                        theTransform.up * -1.0f , 3.7f 
                        );
                }
            );

        Vector3  thePosition    =
            theTransform.TransformPoint ( Vector3.up * ( -3.6f ) );
        AudioClipPlayer2.PlayThrowWreck ( );
        GameObject  theWreckInstance =
            GameObject.Instantiate ( itsWreckPrefab, 
            thePosition, Quaternion.identity
            );
        // An impulse of 50 along local -up sends the wreck away from this object.
        theWreckInstance.GetComponent<Rigidbody>().AddForce ( 
            theTransform.TransformDirection ( Vector3.up * (-50.0f) ), ForceMode.Impulse ) ;

        yield return null ;
        theWreckInstance.GetComponent<EnemyWreckController>().SetWreckId ( theWreckId ) ;

        // With a count of 4 and index 1, the ids in slots 2 and 3 move to 1 and 2, one step every
        // 0.08 s, and slot 3 ends empty; throwing the last filled slot skips the loop.
        if ( theThrowIndex < ( itsWreckCount - 1 ) )
            {
            for ( int theIndex = theThrowIndex ;
                theIndex < ( itsWreckCount - 1 ) ;
                theIndex++ )
                {
                yield return new WaitForSeconds ( 0.08f ) ;
                itsCollectWrecks[theIndex] = itsCollectWrecks[theIndex+1] ;
                itsCollectWrecks[theIndex+1]   = 0 ;
                itsWreckConsole.WreckIn ( theIndex, 
                    itsCollectWrecks[theIndex] ) ;
                itsWreckConsole.WreckOut ( theIndex + 1 ) ;
                }
            }
        // The count drops only after the shift, so the loop bounds above use the count from before
        // the throw.
        itsWreckCount-- ;

        yield return new WaitForSeconds ( 0.1f ) ;
        // The catcher is switched back on here even when it was off because the hold was full.
        itsWreckCatcher.SetActive ( true ) ;
        itsWreckConsole.SetBlock ( false ) ;
        itsBusyFlag    = false ;
        }

    private void LeaveForHome()
        {
        itsActiveFlag  = false ;
        itsWreckCatcher.SetActive ( false ) ;
        itsWreckConsole.SetBlock ( true ) ;
        if ( 0 < itsWreckCount )
            {
            // Passes the whole ten-slot array, including the zeros after the filled slots.
            GetComponent<ArmamentManagerS>().SetCollectWrecks ( itsCollectWrecks ) ;
            }
        }

    private void LifeEnding()
        {
        itsActiveFlag  = false ;
        itsWreckCatcher.SetActive ( false ) ;
        itsWreckConsole.SetBlock ( true ) ;
        }

    private void LifeOver()
        {
        // Clears every slot and its console display without spawning any wreck.
        itsWreckCount  = 0 ;
        for ( int theIndex = 0 ; theIndex < 10 ; theIndex++ )
            {
            itsCollectWrecks[theIndex] = 0 ;
            itsWreckConsole.WreckOut ( theIndex ) ;
            }
        }

    }
