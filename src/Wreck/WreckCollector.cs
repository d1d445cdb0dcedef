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

    private int[]           itsCollectWrecks    = new int[10] ;

    private void Awake()
        {
        this.itsWreckCatcher    = base.GetComponent<WreckCatcher>() ;
        this.itsWreckCatcher.SetPickupSignal ( this.Pickup ) ;

        this.itsWreckConsole.SetDelegate ( this.ThrowWreck ) ;

        System.Array.Fill ( this.itsCollectWrecks, 0 ) ;
        }

    private void Start()
        {
        this.itsActiveFlag  = true ;
        this.itsWreckCatcher.SetActive ( true ) ;
        }

    private void Pickup ( 
            int theWreckId 
            )
        {
        if ( this.itsWreckCount < 10 )
            {
            this.itsWreckConsole.WreckIn ( this.itsWreckCount, theWreckId ) ;
            this.itsCollectWrecks[this.itsWreckCount]   = theWreckId ;
            this.itsWreckCount++ ;

            if ( 9 < this.itsWreckCount )
                {
                this.itsWreckCatcher.SetActive ( false ) ;
                base.StartCoroutine ( this.FullLoadInfo ( ) ) ;
                }
            }
        }

    private IEnumerator FullLoadInfo()
        {
        yield return new WaitForSeconds ( 0.1f ) ;
        this.itsBattleLog.AddLog ( "Full load" ) ;
        yield return new WaitForSeconds ( 0.2f ) ;
        AudioClipPlayer2.PlayFullLoad ( ) ;
        }

    private void ThrowWreck ( 
            int theIndex 
            )
        {
        if ( this.itsActiveFlag
          && ! this.itsBusyFlag )
            {
            this.itsBusyFlag    = true ;
            this.itsWreckConsole.SetBlock ( true ) ;
            base.StartCoroutine ( this.ThrowSequence ( theIndex ) ) ;
            }
        }

    private IEnumerator ThrowSequence ( int theThrowIndex )
        {
        Transform   theTransform = this.transform ;
        int         theWreckId ;

        theWreckId          = this.itsCollectWrecks[theThrowIndex] ;
        this.itsCollectWrecks[theThrowIndex]    = 0 ;
        this.itsWreckConsole.WreckOut ( theThrowIndex ) ;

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
            GameObject.Instantiate ( this.itsWreckPrefab, 
            thePosition, Quaternion.identity
            );
        theWreckInstance.GetComponent<Rigidbody>().AddForce ( 
            theTransform.TransformDirection ( Vector3.up * (-50.0f) ), ForceMode.Impulse ) ;

        yield return null ;
        theWreckInstance.GetComponent<EnemyWreckController>().SetWreckId ( theWreckId ) ;

        if ( theThrowIndex < ( this.itsWreckCount - 1 ) )
            {
            for ( int theIndex = theThrowIndex ;
                theIndex < ( this.itsWreckCount - 1 ) ;
                theIndex++ )
                {
                yield return new WaitForSeconds ( 0.08f ) ;
                this.itsCollectWrecks[theIndex] = this.itsCollectWrecks[theIndex+1] ;
                this.itsCollectWrecks[theIndex+1]   = 0 ;
                this.itsWreckConsole.WreckIn ( theIndex, 
                    this.itsCollectWrecks[theIndex] ) ;
                this.itsWreckConsole.WreckOut ( theIndex + 1 ) ;
                }
            }
        this.itsWreckCount-- ;

        yield return new WaitForSeconds ( 0.1f ) ;
        this.itsWreckCatcher.SetActive ( true ) ;
        this.itsWreckConsole.SetBlock ( false ) ;
        this.itsBusyFlag    = false ;
        }

    private void LeaveForHome()
        {
        this.itsActiveFlag  = false ;
        this.itsWreckCatcher.SetActive ( false ) ;
        this.itsWreckConsole.SetBlock ( true ) ;
        if ( 0 < this.itsWreckCount )
            {
            this.GetComponent<ArmamentManagerS>().SetCollectWrecks ( this.itsCollectWrecks ) ;
            }
        }

    private void LifeEnding()
        {
        this.itsActiveFlag  = false ;
        this.itsWreckCatcher.SetActive ( false ) ;
        this.itsWreckConsole.SetBlock ( true ) ;
        }

    private void LifeOver()
        {
        this.itsWreckCount  = 0 ;
        for ( int theIndex = 0 ; theIndex < 10 ; theIndex++ )
            {
            this.itsCollectWrecks[theIndex] = 0 ;
            this.itsWreckConsole.WreckOut ( theIndex ) ;
            }
        }

    }
