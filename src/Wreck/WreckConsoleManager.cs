using System;
using UnityEngine;
using UnityEngine.UI ;

public class WreckConsoleManager : MonoBehaviour
    {
    [SerializeField] GameObject[]   itsWreckDisplay = new GameObject[10] ;
    [SerializeField] GameObject     itsGuardPlane ;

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
        this.itsEnemyIconSprite = GameSpriteProvider2.GetEnemyIcon() ;

        for ( int theIndex = 0 ; theIndex < 10 ; theIndex++ )
            {
            Transform   theBase = this.itsWreckDisplay[theIndex].transform ;

            theFrameBase     = theBase.Find ( "WreckButton" ) ;
            this.itsWreckButton[theIndex]   = 
                theFrameBase.GetComponent<UiButtonSwitcher>() ;
            this.itsButtonSensor[theIndex]  =
                theFrameBase.GetComponent<WreckButtonSensor>();
            UiSpriteUtil.SetupButtonS ( theFrameBase, theButtonSprites, 0 ) ;

            theIconBase = theBase.Find ( "EnemyIcon" ) ;
            theIconBase.GetComponent<Image>().sprite =
                theArrowSprite ;
            theIconBase.Find ( "EnemyIconFrame" ).GetComponent<Image>().sprite =
                theFrameSprite ;
            this.itsEnemyImage[theIndex]    =
                theIconBase.Find ( "EnemyIconImage" ).gameObject.GetComponent<Image>() ;
            }
        }

    public void SetBlock ( 
            bool theValue 
            )
        {
        this.itsGuardPlane.SetActive ( theValue ) ;
        }

    public void WreckIn ( 
            int theIndex, int theWreckId 
            )
        {

        this.itsWreckButton[theIndex].SetInteractable(true);
        this.itsButtonSensor[theIndex].SetActive ( true ) ;
        this.itsEnemyImage[theIndex].sprite =
            this.itsEnemyIconSprite[theWreckId] ;
        }

    public void WreckOut ( 
            int theIndex 
            )
        {
        this.itsWreckButton[theIndex].SetInteractable(false);
        this.itsButtonSensor[theIndex].SetActive ( false ) ;
        }

    public void WreckButton ( 
            int theIndex) 
        {
        this.itsThrowSignal(theIndex);
        }

    public void SetDelegate ( 
            Action<int> theThrowSignal 
            )
        {
        this.itsThrowSignal = theThrowSignal ;
        }

    }
