/*
 * Each frame while active, finds the MouseClickReceiver under the mouse by raycasting first
 * through the 2D cameras and then through the 3D cameras. It turns pointer movement and button
 * presses into enter, stay, exit, click, double-click and hold calls on that receiver. The target
 * type returned by MouseIn, and later by RefTargetType, picks the cursor through
 * MouseCursorManager and the type-change delegate. Hover state, the last click's position and
 * time, and the held button with its receiver persist between frames, so double clicks and holds
 * are recognised across Update calls. Nothing is dispatched until SetActive(true) is called.
 */
using UnityEngine;

public class MouseClickDispatcher : MonoBehaviour
{
    [SerializeField]
    Camera[]	itsCamera2D;
    [SerializeField]
    Camera[]	itsCamera3D;
	[SerializeField]
	bool		isStayMessageEnable;
	[SerializeField]
	bool		isHoldMessageEnable;
    [SerializeField]
    MouseCursorManager itsMouseCursorManager;

    /// <summary>
    /// Starts at -1 so the SetTargetType(0) call in Start differs from it and always applies the
    /// initial cursor and signal.
    /// </summary>
    int			itsTargetType	= -1;
    MouseClickReceiver
                itsCurrentReceiver;
    /// <summary>
    /// Screen position of the last button press; the next press is compared against it to detect a
    /// double click.
    /// </summary>
    Vector3     itsMousePosition = new Vector3( -1.0f, -1.0f, 0.0f ); 
    float       itsMouseTime;
    /// <summary>
    /// Code of the last press (0 or 1, or 10 or 11 for a double click), kept while the physical
    /// button stays down; -1 means nothing is held.
    /// </summary>
    int			itsHoldButton	= -1;
    MouseClickReceiver
                itsHoldReceiver;

    readonly Rect         itsUnitRect      = new Rect( 0.0f, 0.0f, 1.0f, 1.0f );
    readonly Vector2      itsZeroVector    = Vector2.zero;
    int			itsCameraCount2D;
    int			itsCameraCount3D;

    /// <summary>
    /// True once a click has landed on the current receiver, and cleared whenever the hovered
    /// receiver changes, so a double click cannot span two receivers.
    /// </summary>
    bool        itsStayFlag;

    bool        isActive = false;

    System.Action<int>    itsTypeChangeSignal;

    void Awake()
    {
        if( null == itsMouseCursorManager ) 
        {
            itsMouseCursorManager = GetComponent<MouseCursorManager>();
        }
        // The no-op default lets SetTargetType invoke the signal without a null check until
        // SetTypeChangeDelegate is called.
        itsTypeChangeSignal = DummyDelegate;
        itsCameraCount2D    = itsCamera2D.Length;
        itsCameraCount3D    = itsCamera3D.Length;
    }

    void Start()
    {
        SetTargetType( 0 );
    }

    void Update()
    {
        if( isActive )
        {
            MouseClickReceiver tgR = null;
            var tgPos = Input.mousePosition;
            if( 0 < itsCameraCount2D )
            {
                for( var i = 0; i < itsCameraCount2D; i++ )
                {
                    if( itsCamera2D[i].enabled == true )
                    {
                        // Only a camera whose viewport (0 to 1 on both axes) contains the mouse is
                        // raycast, and the zero-direction 2D ray tests just the point under the
                        // cursor.
                        if( itsUnitRect.Contains( itsCamera2D[i].ScreenToViewportPoint( tgPos ) ) )
                        {
                            var hit2 = Physics2D.Raycast( itsCamera2D[i].ScreenToWorldPoint( Input.mousePosition ), itsZeroVector );
                            if( hit2.collider )
                            {
                                tgR = hit2.collider.GetComponent<MouseClickReceiver>();
                                // The first 2D collider hit ends the search even if it has no
                                // receiver; tgR is then null and the 3D cameras are tried.
                                break;
                            }
                        }
                    }
                }
            }
            if( ! tgR )
            {
                if( 0 < itsCameraCount3D )
                {
                    for( var i = 0; i < itsCameraCount3D; i++ )
                    {
                        if( itsCamera3D[i].enabled == true )
                        {
                            RaycastHit hit3;
                            // The ray starts at the mouse's screen point converted to world space
                            // and runs along the camera's forward axis for at most 30 units.
                            if( Physics.Raycast( itsCamera3D[i].ScreenToWorldPoint( Input.mousePosition ), itsCamera3D[i].transform.forward, out hit3, 30.0f ) )
                            {
                                if( hit3.collider )
                                {
                                    tgR = hit3.collider.GetComponent<MouseClickReceiver>();
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            if( tgR )
            {
                if( itsCurrentReceiver )
                {
                    // Still over the same receiver: only a stay message is sent, and only if it is
                    // enabled both here and on the receiver.
                    if( tgR == itsCurrentReceiver )
                    {
                        if( isStayMessageEnable )
                        {
                            itsCurrentReceiver.MouseOver();
                        }
                    }
                    else
                    {
                        // The old receiver gets its exit before the new one gets its enter, and
                        // the new receiver's MouseIn result becomes the target type.
                        itsCurrentReceiver.MouseOut();
                        itsCurrentReceiver = tgR;
                        SetTargetType( itsCurrentReceiver.MouseIn() );
                        itsStayFlag = false;
                    }
                }
                else
                {
                    itsCurrentReceiver = tgR;
                    SetTargetType( itsCurrentReceiver.MouseIn() );
                    itsStayFlag = false;
                }

                int button;
                // Left wins when both buttons go down in the same frame.
                if( Input.GetMouseButtonDown( 0 ) )
                {
                    button = 0;
                }
                else if( Input.GetMouseButtonDown( 1 ) )
                {
                    button = 1;
                }
                else
                {
                    button = -1;
                }

                if( 0 <= button )
                {
                    var now = Time.time;
                    // A press counts as a double click when it comes within 0.5 s of the last one,
                    // the stay flag shows the last click hit this same receiver, and the mouse
                    // moved under 3 pixels; e.g. left presses at 1.0 s and 1.3 s, 2 px apart, send
                    // 0 and then 10.
                    if( now < itsMouseTime + 0.5f && itsStayFlag )
                    {
                        if( ( tgPos - itsMousePosition ).magnitude < 3.0f )
                        {
                            button += 10;
                        }
                    }
                    tgR.MouseButton( button );
                    itsMousePosition = tgPos;
                    itsMouseTime = now;

                    // The flag and the time are renewed on every press, so a third quick press
                    // also arrives as 10.
                    itsStayFlag = true;
                    // Hold tracking follows the latest press and keeps its receiver even after the
                    // cursor moves off it.
                    itsHoldButton = button;
                    itsHoldReceiver = tgR;
                }
                else if( 0 <= itsHoldButton )
                {
                    // % 10 turns a double-click code back into the physical button (11 becomes 1),
                    // while MouseHold still gets the code with the +10.
                    if( Input.GetMouseButton( itsHoldButton % 10 ) )
                    {
                        if( isHoldMessageEnable )
                        {
                            itsHoldReceiver.MouseHold( itsHoldButton );
                        }
                    }
                    else
                    {
                        itsHoldButton   = -1;
                        itsHoldReceiver = null;
                    }
                }
                // Refreshed every frame, so a type changed on the receiver through its
                // SetTargetType reaches the cursor while it is hovered.
                SetTargetType( itsCurrentReceiver.RefTargetType() );
            }
            else
            {
                // With nothing under the mouse, the previous receiver is left and the type falls
                // back to 0.
                if( itsCurrentReceiver )
                {
                    itsCurrentReceiver.MouseOut();
                    SetTargetType( 0 );
                    itsCurrentReceiver = null;
                    itsStayFlag = false;
                }
                // A hold keeps reporting to its original receiver while the cursor is off every
                // receiver, until the button is released.
                if( 0 <= itsHoldButton )
                {
                    if( Input.GetMouseButton( itsHoldButton % 10 ) )
                    {
                        if( isHoldMessageEnable )
                        {
                            itsHoldReceiver.MouseHold( itsHoldButton );
                        }
                    }
                    else
                    {
                        itsHoldButton   = -1;
                        itsHoldReceiver = null;
                    }
                }
            }
        }
        else if( itsCurrentReceiver )
        {
            // Deactivation ends hover with an exit call and type 0; the hold fields are left as
            // they are.
            itsCurrentReceiver.MouseOut();
            SetTargetType( 0 );
            itsCurrentReceiver = null;
        }
    }

    void SetTargetType( int theType )
    {
        // Only real changes reach the cursor manager and the signal, so the per-frame call in the
        // hover branch sends nothing while the type stays the same.
        if( theType != itsTargetType )
        {
            itsTargetType = theType;
            itsMouseCursorManager?.SetCursor( itsTargetType );
            itsTypeChangeSignal( itsTargetType );
        }
    }

    public int RefTargetType()
    {
        return itsTargetType;
    }

    void DummyDelegate( int theType )
    {
    }

    public void SetTypeChangeDelegate( System.Action<int> theDelegate )
    {
        itsTypeChangeSignal = theDelegate;
    }

    public void SetActive( bool theValue )
    {
        isActive = theValue;
    }
}
