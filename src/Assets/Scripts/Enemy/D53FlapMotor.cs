/*
 * Animates eight D53 flap transforms between closed and open over half a second, using a small
 * phase machine driven by Update. Awake finds the flaps and moves the phase to CLOSE. OpenFlap is
 * accepted only in CLOSE and CloseFlap only in OPEN; each stores a callback that fires 0.05 s
 * after the motion ends. itsMoveRate runs from 0 to 1 and is turned into the flap angles each
 * frame.
 */
using System;
using UnityEngine;

/// <summary>
/// 駆動制御 D53フラップ用
/// </summary>
public class D53FlapMotor : MonoBehaviour
{
    /// <summary>
    /// INIT holds until Awake has collected the transforms, so open or close requests made before
    /// then are rejected.
    /// </summary>
    private enum enumD53FlapPhase : int
    {
        INIT,
        CLOSE,
        OPENING,
        OPEN,
        CLOSING,
    };

    readonly float      itsMoveTime = 0.5f;           // 扉開閉に要する時間
    readonly float      itsFlapLimit = 180.0f;        // 扉稼働限界角度

    /// <summary>
    /// Slots 0 to 3 get the positive angle and slots 4 to 7 the negative one; Awake fills 0 to 3
    /// from Joint1 and Joint3, and 4 to 7 from Joint2 and Joint4.
    /// </summary>
    Transform[]         itsFlapTransform = new Transform[8];

    Vector3             itsFlapEuler = Vector3.zero;   // 姿勢角

    D53FlapMotor.enumD53FlapPhase itsFlapPhase = D53FlapMotor.enumD53FlapPhase.INIT;    // 本機制御フェーズ

    float                 itsMoveRate = 0.0f;       // 扉稼働率(0:閉 ~ +1:開)

    Action                itsDoneSignal = null;     // 開閉完了通知

    void Awake()
    {
        Transform a_tf_Main = transform.Find("D53");

        // PartsInitializer is not working here to guarantee that transform structure creation and member initialization are performed in order
        Transform a_tf_Joint = a_tf_Main.Find("Joint1");
        itsFlapTransform[0] = a_tf_Joint.Find("D53Flap1");
        itsFlapTransform[1] = a_tf_Joint.Find("D53Flap1");
        itsFlapPhase = enumD53FlapPhase.CLOSE;

        a_tf_Joint = a_tf_Main.Find("Joint3");
        itsFlapTransform[2] = a_tf_Joint.Find("D53Flap3");
        itsFlapTransform[3] = a_tf_Joint.Find("D53Flap3");
        itsFlapPhase = enumD53FlapPhase.CLOSE;

        a_tf_Joint = a_tf_Main.Find("Joint2");
        itsFlapTransform[4] = a_tf_Joint.Find("D53Flap2");
        itsFlapTransform[5] = a_tf_Joint.Find("D53Flap2");
        itsFlapPhase = enumD53FlapPhase.CLOSE;

        a_tf_Joint = a_tf_Main.Find("Joint4");
        itsFlapTransform[6] = a_tf_Joint.Find("D53Flap4");
        itsFlapTransform[7] = a_tf_Joint.Find("D53Flap4");
        itsFlapPhase = enumD53FlapPhase.CLOSE;
    }

    void Update()
    {
        switch (itsFlapPhase)
        {
            case enumD53FlapPhase.OPENING:
                // The rate grows by deltaTime / 0.5, so a full swing takes 0.5 s; at 60 fps that
                // is about 0.033 per frame, roughly 30 frames.
                itsMoveRate += Time.deltaTime / itsMoveTime;

                if (1.0f <= itsMoveRate)
                {
                    // Clamping before SetFlapTransform makes the last frame land exactly on the
                    // 180 degree end pose instead of overshooting it.
                    itsMoveRate = 1.0f;

                    Invoke("SendDoneSignal", 0.05f);    // Delay for stabilizing appearance
                    itsFlapPhase = enumD53FlapPhase.OPEN;
                }

                SetFlapTransform();
                break;

            case enumD53FlapPhase.CLOSING:
                itsMoveRate -= Time.deltaTime / itsMoveTime;

                if (itsMoveRate <= 0.0f)
                {
                    itsMoveRate = 0.0f;

                    Invoke("SendDoneSignal", 0.05f);    // Delay for stabilizing appearance
                    itsFlapPhase = enumD53FlapPhase.CLOSE;
                }

                SetFlapTransform();
                break;

            default:
                break;
        }

        void SetFlapTransform()
        {
            // At rate 0.5 the first four flaps sit at +90 degrees about X and the last four at
            // -90.
            itsFlapEuler.x = itsFlapLimit * itsMoveRate;
            for (int i = 0; i < 4; i++)
            {
                itsFlapTransform[i].localEulerAngles = itsFlapEuler;
            }

            itsFlapEuler.x = -(itsFlapLimit * itsMoveRate);
            for (int i = 4; i < 8; i++)
            {
                itsFlapTransform[i].localEulerAngles = itsFlapEuler;
            }
        }
    }

    /// <summary>
    /// Reached only through Invoke by its name string, so renaming this method breaks the
    /// completion callback.
    /// </summary>
    private void SendDoneSignal()
    {
        // Send open/close completion signal
        itsDoneSignal();
    }

    /// <summary>
    /// A request in any phase other than CLOSE is only logged; its callback is not stored and is
    /// never called.
    /// </summary>
    public void OpenFlap(Action theDoneSignal)
    {
        if (itsFlapPhase == enumD53FlapPhase.CLOSE)
        {
            itsDoneSignal = theDoneSignal;
            itsFlapPhase = enumD53FlapPhase.OPENING;
        }
        else
        {
            LogHandler.DisplayLog("D53FlapMotor: Invalid OPEN request.");
        }
    }

    public void CloseFlap(Action theDoneSignal)
    {
        if (itsFlapPhase == enumD53FlapPhase.OPEN)
        {
            itsDoneSignal = theDoneSignal;
            itsFlapPhase = enumD53FlapPhase.CLOSING;
        }
        else
        {
            LogHandler.DisplayLog("D53FlapMotor: Invalid CLOSE request.");
        }
    }
}
