/*
 * Drives a group of window-size toggles from ScreenManager's state. The toggles are laid out by
 * position: each one before the last two is a fixed size parsed from its label, the second to last
 * selects full screen, and the last is a hidden, always-on entry that shows the current size when
 * it matches none of the others. Start polls every frame and rebuilds the toggle states after
 * ScreenManager reports a settled resize or the full-screen state changes. ResizeWindow, FitWindow
 * and ResetWindow forward user choices to ScreenManager outside the editor, and SetOperationAvail
 * enables or locks all of the controls.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenSizeSelectorTg : MonoBehaviour
{
    [SerializeField]
    Toggle[]        itsWindowSizeToggle;
    [SerializeField]
    int             itsFitScale = 1;
    [SerializeField]
    Button          itsFitWindowButton;
    [SerializeField]
    bool            isSelfAvail;

    UiToggleSwitcher[]  itsToggleSwitcher;
    UiButtonSwitcher    itsFitButtonSwitcher;

    bool[]          itsToggleStatus;
    int             itsEntryCount;
    int			    itsCurrentEntry = -1;
    TextProxy       itsUnknownText;
    Vector2Int[]    itsWindowSizeTable;

    bool            isUnknownSize = false;
    bool            isOperationAvail;
    bool            isFullScreen = false;

    void Awake()
    {
        // Labels are split on either 'x' or '×'; e.g. "1280x720" gives (1280, 720).
        var sp = new []{'x', '×'};
        itsEntryCount = itsWindowSizeToggle.Length;
        itsToggleSwitcher = new UiToggleSwitcher[itsEntryCount];
        itsToggleStatus   = new bool[itsEntryCount];
        Transform tgTrf;
        string[]  spString;
        int idx, w, h;
        for( idx = 0; idx < itsEntryCount; idx++ )
        {
            itsToggleSwitcher[idx] = itsWindowSizeToggle[idx].GetComponent<UiToggleSwitcher>();
            itsToggleStatus[idx] = false;
        }
        // The last two toggles, full screen and unknown size, have no entry in the table.
        itsWindowSizeTable = new Vector2Int[itsEntryCount - 2];
        for( idx = 0; idx < itsEntryCount - 2; idx++ )
        {
            tgTrf = itsWindowSizeToggle[idx].transform.Find( "Label" );
            spString = tgTrf.GetComponent<TextProxy>().text.Split( sp );
            w = int.Parse( spString[0] );
            h = int.Parse( spString[1] );
            itsWindowSizeTable[idx] = new Vector2Int( w, h );
        }
        tgTrf = itsWindowSizeToggle[itsEntryCount - 1].transform.Find( "Label" );
        itsUnknownText = tgTrf.GetComponent<TextProxy>();
        // The unknown-size entry starts hidden, switched on and non-interactive, and later loops
        // stop before it, so it stays that way.
        itsWindowSizeToggle[itsEntryCount - 1].gameObject.SetActive( false );
        SetStatus( itsEntryCount - 1, true );
        SetInteractable( itsEntryCount - 1, false );
    }

    System.Collections.IEnumerator Start()
    {
        // -1 is below the check count's starting value of 0, so the toggles are set on the first
        // frame.
        var theOldCount = -1;

        // Pushes this component's fit scale into ScreenManager's static state, where
        // FullScreenWindow, FitWindow and GetFitState use it.
        ScreenManager.SetFitScale( itsFitScale );
        itsFitButtonSwitcher = itsFitWindowButton?.GetComponent<UiButtonSwitcher>();
        SetOperationAvail( isSelfAvail );
        while( true )
        {
            var theNewCount = ScreenManager.RefCheckCount();
            if( theOldCount < theNewCount )
            {
                SetToggles();
                theOldCount = theNewCount;
            }
            else if( isFullScreen != ScreenManager.RefFullScreen() )
            {
                SetToggles();
            }
            yield return null;
        }
    }

    public void SetOperationAvail( bool theValue )
    {
        isOperationAvail = theValue;
        int i;
        for( i = 0; i < itsEntryCount - 1; i++ )
        {
            // Only entries that are not selected can be clicked, so the user cannot switch the
            // selected toggle off.
            SetInteractable( i, ( theValue && ( ! itsToggleStatus[i] ) ) ) ;
        }
        // The fit button is usable only when operations are allowed, the size is unknown and the
        // window is not already fitted.
        bool status = ( theValue && isUnknownSize && ( ! ScreenManager.GetFitState() ) );
        if( itsFitButtonSwitcher )
        {
            itsFitButtonSwitcher.SetInteractable( status );
        }
        else if( itsFitWindowButton )
        {
            itsFitWindowButton.interactable = status;
        }
    }

    void SetToggles()
    {
        var size = ScreenManager.GetCurrentSize();
        isFullScreen = ScreenManager.RefFullScreen();

        int entry;
        if( isFullScreen )
        {
            // Full screen selects its own entry whatever the resolution is.
            entry = itsEntryCount - 2;
        }
        else
        {
            // Defaults to the unknown-size entry when no table size matches exactly.
            entry = itsEntryCount - 1;
            for( int i = 0; i < itsEntryCount - 2; i++ )
            {
                if( itsWindowSizeTable[i] == size )
                {
                    entry = i;
                    break;
                }
            }
        }
        itsCurrentEntry = entry;
        int j;
        for( j = 0; j < itsEntryCount - 1; j++ )
        {
            // At most one of the fixed-size and full-screen entries is on, and none is on when the
            // size is unknown.
            itsToggleStatus[j] = ( j == itsCurrentEntry );
            SetStatus( j, itsToggleStatus[j] );
            SetInteractable( j, ( isOperationAvail && ( ! itsToggleStatus[j] ) ) );
        }

        if( itsCurrentEntry == itsEntryCount - 1 )
        {
            if( ! isUnknownSize )
            {
                isUnknownSize = true;
                itsWindowSizeToggle[itsEntryCount - 1].gameObject.SetActive( true );
            }

            // Shows the raw size followed by an asterisk, e.g. 1366×768*.
            itsUnknownText.text = size[0] + "×" + size[1] + "*";
            // Here the fit button depends only on the fit state.
            bool status = ( ! ScreenManager.GetFitState() );
            if( itsFitButtonSwitcher )
            {
                itsFitButtonSwitcher.SetInteractable( status );
            }
            else if( itsFitWindowButton )
            {
                itsFitWindowButton.interactable = status;
            }
        }
        else
        {
            if( isUnknownSize )
            {
                isUnknownSize = false;
                itsUnknownText.text = "";
                itsWindowSizeToggle[itsEntryCount - 1].gameObject.SetActive( false );
            }
            if( itsFitButtonSwitcher )
            {
                itsFitButtonSwitcher.SetInteractable( false );
            }
            else if( itsFitWindowButton )
            {
                itsFitWindowButton.interactable = false;
            }
        }
    }

    public void ResizeWindow( int theIndex )
    {
        if( isOperationAvail )
        {
            // Acts only when a toggle has been switched on and is not already the current entry;
            // SetStatus turns it back off, and SetToggles selects the entry that matches the real
            // size once the resize settles.
            if( ( itsWindowSizeToggle[theIndex].isOn ) && ( theIndex != itsCurrentEntry ) )
            {
                SetStatus( theIndex, false );
                if( Application.isEditor )
                {
                    print( "Resize Window " + itsCurrentEntry + " to " + theIndex );
                }
                else
                {
                    // The unknown-size index matches neither branch and changes nothing.
                    if( theIndex < itsEntryCount - 2 )
                    {
                        ScreenManager.ResizeWindow( itsWindowSizeTable[theIndex] );
                    }
                    else if( theIndex == itsEntryCount - 2 )
                    {
                        ScreenManager.FullScreenWindow();
                    }
                }
            }
        }
    }

    public void FitWindow()
    {
        if( isOperationAvail )
        {
            if( Application.isEditor )
            {
                print( "FitWindow" );
            }
            else
            {
                ScreenManager.FitWindow();
            }
        }
     }

    public void ResetWindow()
    {
        if( isOperationAvail )
        {
            if( Application.isEditor )
            {
                print( "ResetWindow" );
            }
            else
            {
                ScreenManager.ResetWindow();
            }
       }
    }

    void SetInteractable( int theIndex, bool theValue )
    {
        if( itsToggleSwitcher[theIndex] )
        {
            itsToggleSwitcher[theIndex].SetInteractable( theValue ); 
        }
        else
        {
            // Falls back to the Toggle itself when no UiToggleSwitcher is attached.
            itsWindowSizeToggle[theIndex].interactable = theValue; 
        }
    }

    void SetStatus( int theIndex, bool theValue )
    {
        if( itsToggleSwitcher[theIndex] )
        {
            itsToggleSwitcher[theIndex].SetIsOn( theValue ); 
        }
        else
        {
            // SetIsOnWithoutNotify changes the state without firing the toggle's onValueChanged
            // listeners.
            itsWindowSizeToggle[theIndex].SetIsOnWithoutNotify( theValue ); 
        }
    }
}
