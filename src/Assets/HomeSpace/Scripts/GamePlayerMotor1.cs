/*
 * Turns directional button input into queued step actions for a billboard character motor.
 * SubUpdate maps Up/Right/Down/Left to keys 0-3 and enqueues a key only when the held key changes.
 * StartStep dequeues one action: it turns to face that direction, or, if already facing it, probes
 * one unit ahead and then moves, lets a field object decide the move, or stops. EndStep
 * re-enqueues the held key so that walking continues while the key stays down. itsCurrentKey and
 * itsContinueFlag carry this state between the three methods.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GamePlayerMotor1 : BillboardCharacterMotor
{
    /// <summary>
    /// Holds up to 20 pending directions. StartStep treats a negative value read from it as "no
    /// action".
    /// </summary>
    private RingBuffer<int> itsActionQueue = new RingBuffer<int>(20, -1);

    [SerializeField]
    private DummyPlayerMotor itsDummy;

    private int itsCurrentKey = -1;

    private bool itsContinueFlag;

    protected override void SubUpdate()
    {
        if (HomeBaseController.RefOperationAvail())
        {
            // While the "void" button is held, direction input is ignored and nothing is enqueued.
            if (!Input.GetButton("void"))
            {
                int theKey = -1;
                bool theMultiKeyFlag = false;
                if (Input.GetButton("Up"))
                {
                    if (theKey < 0)
                    {
                        theKey = 0;
                    }
                    else
                    {
                        theMultiKeyFlag = true;
                    }
                }
                if (Input.GetButton("Right"))
                {
                    if (theKey < 0)
                    {
                        theKey = 1;
                    }
                    else
                    {
                        theMultiKeyFlag = true;
                    }
                }
                if (Input.GetButton("Down"))
                {
                    if (theKey < 0)
                    {
                        theKey = 2;
                    }
                    else
                    {
                        theMultiKeyFlag = true;
                    }
                }
                if (Input.GetButton("Left"))
                {
                    if (theKey < 0)
                    {
                        theKey = 3;
                    }
                    else
                    {
                        theMultiKeyFlag = true;
                    }
                }
                // With two or more directions held, the previous key is kept. Example: holding Up
                // (key 0) and adding Right stays at 0. Pressing two directions from rest keeps -1,
                // so nothing is enqueued.
                if (theMultiKeyFlag)
                {
                    theKey = itsCurrentKey;
                }
                // Only a change of key is acted on. Releasing all keys sets itsCurrentKey to -1
                // without enqueuing anything.
                if (theKey != itsCurrentKey)
                {
                    if (0 <= theKey)
                    {
                        itsActionQueue.SetData(theKey);
                        itsContinueFlag = true;
                    }
                    itsCurrentKey = theKey;
                    return;
                }
            }
        }
        else if (0 < itsActionQueue.RefDataCount())
        {
            // While operation is unavailable, any queued steps are discarded.
            itsActionQueue.Reset();
        }
    }

    protected override void StartStep()
    {
        int theAction = itsActionQueue.GetData();
        if (0 <= theAction)
        {
            int nowDirection = RefDirection();
            // A direction that differs from the current facing only turns the character; a second
            // step in that direction moves it.
            if (theAction == nowDirection)
            {
                // Probes one unit along the chosen move vector for something blocking the way.
                if (Physics.Raycast(RefPosition(), itsMoveTable[theAction], out RaycastHit hitInfo, 1f))
                {
                    IFieldObjectAction theFieldObject = hitInfo.transform.GetComponent<IFieldObjectAction>();
                    if (theFieldObject != null)
                    {
                        Vector3 dispositionVector = theFieldObject.Encounter(nowDirection);
                        // The field object returns the displacement to apply. Anything of length
                        // 0.5 or less counts as blocked, which clears the queue and stops
                        // auto-repeat.
                        if (0.5f < dispositionVector.magnitude)
                        {
                            StartMove(dispositionVector);
                            return;
                        }
                        itsActionQueue.Reset();
                        itsContinueFlag = false;
                        return;
                    }
                    else
                    {
                        // Any hit without an IFieldObjectAction blocks the step in the same way.
                        itsActionQueue.Reset();
                        itsContinueFlag = false;
                        return;
                    }
                }
                else
                {
                    StartMove(itsMoveTable[theAction]);
                    return;
                }
            }
            else
            {
                // Turning keeps itsContinueFlag set, so EndStep can enqueue the same key and the
                // next step moves.
                SetDirection(theAction);
            }
        }
    }

    protected override void EndStep()
    {
        if (HomeBaseController.RefOperationAvail())
        {
            // Auto-repeat only refills an empty queue, so queued presses are handled first.
            if (itsActionQueue.RefDataCount() != 0)
            {
                return;
            }
            if (itsCurrentKey < 0)
            {
                return;
            }
            // After a blocked step, repeating stops until a new key press sets the flag again.
            if (!itsContinueFlag)
            {
                return;
            }
            // Holding either Shift key suppresses the repeat, so each press takes a single step.
            if (Input.GetKey(KeyCode.LeftShift))
            {
                return;
            }
            if (Input.GetKey(KeyCode.RightShift))
            {
                return;
            }
            itsActionQueue.SetData(itsCurrentKey);
        }
    }

    public void Sortie()
    {
        // Hides this motor and shows the dummy in its place.
        Disappear();
        itsDummy.Turn();
    }
}
