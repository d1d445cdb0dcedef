/*
 * Drives the ten wreck slots on the UI console. Start looks up each slot's button switcher, sensor
 * and icon images and assigns the shared sprites. WreckIn enables a slot and shows the enemy icon
 * for a wreck id, and WreckOut disables the slot again. WreckButton forwards a pressed slot's
 * index to the delegate set through SetDelegate, and SetBlock shows or hides itsGuardPlane.
 */
using System;
using UnityEngine;
using UnityEngine.UI ;

public class WreckConsoleManager : MonoBehaviour
    {
    /// <summary>
    /// Must hold ten entries, each with WreckButton and EnemyIcon children, because Start indexes 0
    /// to 9 and finds them by name.
    /// </summary>
    [SerializeField] GameObject[]   itsWreckDisplay = new GameObject[10] ;
    [SerializeField] GameObject     itsGuardPlane ;

    /// <summary>
    /// These arrays run parallel to itsWreckDisplay and are indexed by slot number.
    /// </summary>
    private UiButtonSwitcher[]          itsWreckButton  = new UiButtonSwitcher[10] ;
    private WreckButtonSensor[]         itsButtonSensor = new WreckButtonSensor[10] ;
    private Image[]                     itsEnemyImage   = new Image[10] ;
    private Sprite[]                    itsEnemyIconSprite ;

    private Action<int>                 itsThrowSignal ;

    private void Start()
        {
        Transform   theFrameBase ;
        Transform   theIconBase ;
        Sprite[]    theButtonSprites ;
        Sprite      theArrowSprite ;
        Sprite      theFrameSprite ;

        theButtonSprites    = GameSpriteProvider2.GetWreckButton() ;
        theArrowSprite      = GameSpriteProvider2.GetEnemyIconArrow() ;
        theFrameSprite      = GameSpriteProvider2.GetEnemyIconFrame() ;
        // WreckIn indexes this by wreck id, so every id it receives must fall within this array.
        itsEnemyIconSprite = GameSpriteProvider2.GetEnemyIcon() ;

        for ( int theIndex = 0 ; theIndex < 10 ; theIndex++ )
            {
            Transform   theBase = itsWreckDisplay[theIndex].transform ;

            theFrameBase     = theBase.Find ( "WreckButton" ) ;
            itsWreckButton[theIndex]   = 
                theFrameBase.GetComponent<UiButtonSwitcher>() ;
            itsButtonSensor[theIndex]  =
                theFrameBase.GetComponent<WreckButtonSensor>();
            UiSpriteUtil.SetupButtonS ( theFrameBase, theButtonSprites, 0 ) ;

            theIconBase = theBase.Find ( "EnemyIcon" ) ;
            theIconBase.GetComponent<Image>().sprite =
                theArrowSprite ;
            theIconBase.Find ( "EnemyIconFrame" ).GetComponent<Image>().sprite =
                theFrameSprite ;
            itsEnemyImage[theIndex]    =
                theIconBase.Find ( "EnemyIconImage" ).gameObject.GetComponent<Image>() ;
            }
        }

    public void SetBlock ( 
            bool theValue 
            )
        {
        // WreckCollector shows the plane during a throw and after collecting has stopped.
        itsGuardPlane.SetActive ( theValue ) ;
        }

    public void WreckIn ( 
            int theIndex, int theWreckId 
            )
        {

        itsWreckButton[theIndex].SetInteractable(true);
        itsButtonSensor[theIndex].SetActive ( true ) ;
        itsEnemyImage[theIndex].sprite =
            itsEnemyIconSprite[theWreckId] ;
        }

    public void WreckOut ( 
            int theIndex 
            )
        {
        // The enemy image keeps its old sprite; turning the sensor off is what hides the icon
        // object.
        itsWreckButton[theIndex].SetInteractable(false);
        itsButtonSensor[theIndex].SetActive ( false ) ;
        }

    public void WreckButton ( 
            int theIndex) 
        {
        // itsThrowSignal must already be set; WreckCollector sets it in its Awake.
        itsThrowSignal(theIndex);
        }

    public void SetDelegate ( 
            Action<int> theThrowSignal 
            )
        {
        itsThrowSignal = theThrowSignal ;
        }

    }
