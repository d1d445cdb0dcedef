/*
 * Receives pointer events from MouseClickDispatcher and forwards them to its own GameObject,
 * either as SendMessage calls named MouseClick, MouseStay, MouseEnter, MouseExit and MouseHold or,
 * after SetDelegate, through the supplied delegates. Inspector flags gate which kinds are
 * forwarded, and the target type returned from MouseIn and RefTargetType picks the cursor the
 * dispatcher shows while this receiver is hovered.
 */
using UnityEngine;

public class MouseClickReceiver : MonoBehaviour
{
    [SerializeField]
    bool	    isEnterMessageEnable;
    [SerializeField]
    bool		isStayMessageEnable;
    [SerializeField]
    bool		isRightClickEnable;
    [SerializeField]
    bool 		isHoldMessageEnable;
    [SerializeField]
    int		    itsTargetType;

    /// <summary>
    /// Set by SetDelegate and never cleared; from then on, delegates replace SendMessage for every
    /// event kind.
    /// </summary>
    bool        isUseDelegate;

    System.Action<int>          itsMouseClickSignal;
    System.Action               itsMouseStaySignal;
    System.Action<bool>         itsMouseEnterSignal;
    System.Action<int>          itsMouseHoldSignal;

    public void SetDelegate( System.Action<int> theMouseClickSignal,
                             System.Action theMouseStaySignal,
                             System.Action<bool> theMouseEnterSignal,
                             System.Action<int> theMouseHoldSignal )
    {
        // A missing click delegate becomes a no-op, because clicks are not gated by a flag.
        if( null == theMouseClickSignal )
        {
            itsMouseClickSignal = DummyAction;
        }
        else
        {
            itsMouseClickSignal = theMouseClickSignal;
        }

        // A missing stay, enter or hold delegate turns that message kind off; a supplied one is
        // stored but still fires only if its inspector flag is on.
        if( null == theMouseStaySignal )
        {
            isStayMessageEnable = false;
        }
        else
        {
            itsMouseStaySignal = theMouseStaySignal;
        }

        if( null == theMouseEnterSignal )
        {
            isEnterMessageEnable = false;
        }
        else
        {
            itsMouseEnterSignal = theMouseEnterSignal;
        }

        if( null == theMouseHoldSignal )
        {
            isHoldMessageEnable = false;
        }
        else
        {
            itsMouseHoldSignal = theMouseHoldSignal;
        }
        isUseDelegate = true;
    }

    public void MouseButton( int theButton )
    {
        // Codes 0 and 10 (left button, single or double) always pass, while any other code, such
        // as 1 or 11, needs isRightClickEnable.
        switch( theButton )
        {
            case 0:
            case 10:
            break;
            default:
                if( ! isRightClickEnable )
                {
                    return;
                }
            break;
        }
        if( isUseDelegate )
        {
            itsMouseClickSignal( theButton );
        }
        else
        {
            // DontRequireReceiver raises no error when no script on the object has a MouseClick
            // method.
            SendMessage( "MouseClick", theButton, SendMessageOptions.DontRequireReceiver );
        }
    }

    public int MouseOver()
    {
        if( isStayMessageEnable )
        {
            if( isUseDelegate )
            {
                itsMouseStaySignal();
            }
            else
            {
                SendMessage( "MouseStay", SendMessageOptions.DontRequireReceiver );
            }
        }
        // The dispatcher ignores this return value and uses the one from MouseIn.
        return itsTargetType;
    }

    public int MouseIn()
    {
        if( isEnterMessageEnable )
        {
            if( isUseDelegate )
            {
                itsMouseEnterSignal( true );
            }
            else
            {
                SendMessage( "MouseEnter", SendMessageOptions.DontRequireReceiver );
            }
        }
        return itsTargetType;
    }

    public void MouseOut()
    {
        if( isEnterMessageEnable )
        {
            if( isUseDelegate )
            {
                // An exit is reported through the enter delegate with false.
                itsMouseEnterSignal( false );
            }
            else
            {
                SendMessage( "MouseExit", SendMessageOptions.DontRequireReceiver );
            }
        }
    }

    public void MouseHold( int theButton  )
    {
        if( isHoldMessageEnable )
        {
            if( isUseDelegate )
            {
                itsMouseHoldSignal( theButton );
            }
            else
            {
                SendMessage( "MouseHold", theButton, SendMessageOptions.DontRequireReceiver );
            }
        }
    }

    public void SetTargetType( int theValue )
    {
        itsTargetType = theValue;
    }

    public int RefTargetType()
    {
        return itsTargetType;
    }

    void DummyAction( int theValue )
    {
    }
}
