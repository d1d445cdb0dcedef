using UnityEngine;
using UnityEngine.SceneManagement;

public class GamePlayerMotor1 : BillboardCharacterMotor
{
    private RingBuffer<int> itsActionQueue = new RingBuffer<int>(20, -1);

    [SerializeField]
    private DummyPlayerMotor itsDummy;

    private int itsCurrentKey = -1;

    private bool itsContinueFlag;

    protected override void SubUpdate()
    {
        if (HomeBaseController.RefOperationAvail())
        {
            if (!Input.GetButton("void"))
            {
                int theTemp = -1;
                bool horFlag = false;
                if (Input.GetButton("Up"))
                {
                    if (theTemp < 0)
                    {
                        theTemp = 0;
                    }
                    else
                    {
                        horFlag = true;
                    }
                }
                if (Input.GetButton("Right"))
                {
                    if (theTemp < 0)
                    {
                        theTemp = 1;
                    }
                    else
                    {
                        horFlag = true;
                    }
                }
                if (Input.GetButton("Down"))
                {
                    if (theTemp < 0)
                    {
                        theTemp = 2;
                    }
                    else
                    {
                        horFlag = true;
                    }
                }
                if (Input.GetButton("Left"))
                {
                    if (theTemp < 0)
                    {
                        theTemp = 3;
                    }
                    else
                    {
                        horFlag = true;
                    }
                }
                if (horFlag)
                {
                    theTemp = this.itsCurrentKey;
                }
                if (theTemp != this.itsCurrentKey)
                {
                    if (0 <= theTemp)
                    {
                        this.itsActionQueue.SetData(theTemp);
                        this.itsContinueFlag = true;
                    }
                    this.itsCurrentKey = theTemp;
                    return;
                }
            }
        }
        else if (0 < this.itsActionQueue.RefDataCount())
        {
            this.itsActionQueue.Reset();
        }
    }

    protected override void StartStep()
    {
        int theAction = this.itsActionQueue.GetData();
        if (0 <= theAction)
        {
            int nowDirection = this.RefDirection();
            if (theAction == nowDirection)
            {
                if (Physics.Raycast(this.RefPosition(), itsMoveTable[theAction], out RaycastHit hitInfo, 1f))
                {
                    IFieldObjectAction theIfoa = hitInfo.transform.GetComponent<IFieldObjectAction>();
                    if (theIfoa != null)
                    {
                        Vector3 dispositionVector = theIfoa.Encounter(nowDirection);
                        if (0.5f < dispositionVector.magnitude)
                        {
                            base.StartMove(dispositionVector);
                            return;
                        }
                        this.itsActionQueue.Reset();
                        this.itsContinueFlag = false;
                        return;
                    }
                    else
                    {
                        this.itsActionQueue.Reset();
                        this.itsContinueFlag = false;
                        return;
                    }
                }
                else
                {
                    this.StartMove(itsMoveTable[theAction]);
                    return;
                }
            }
            else
            {
                this.SetDirection(theAction);
            }
        }
    }

    protected override void EndStep()
    {
        if (HomeBaseController.RefOperationAvail())
        {
            if (this.itsActionQueue.RefDataCount() != 0)
            {
                return;
            }
            if (this.itsCurrentKey < 0)
            {
                return;
            }
            if (!this.itsContinueFlag)
            {
                return;
            }
            if (Input.GetKey(KeyCode.LeftShift))
            {
                return;
            }
            if (Input.GetKey(KeyCode.RightShift))
            {
                return;
            }
            this.itsActionQueue.SetData(this.itsCurrentKey);
        }
    }

    public void Sortie()
    {
        this.Disappear();
        this.itsDummy.Turn();
    }
}
