/*
 * Opens and closes six X02 door panels and raises a gun over half a second, using a phase machine
 * in Update. Awake finds the parts and sets CLOSE. OpenDoor is accepted only in CLOSE and
 * CloseDoor only in OPEN; each stores a callback that fires 0.05 s after the motion ends.
 * itsMoveRate goes from 0 to 1 and drives both the door angle and the gun height.
 */
using System;
using UnityEngine;

/// <summary>
/// 駆動制御 X02開閉扉用
/// </summary>
public class X02DoorMotor : MonoBehaviour
{
    private enum enumX02DoorPhase : int
    {
        INIT,
        CLOSE,
        OPENING,
        OPEN,
        CLOSING,
    };

    readonly float      itsMoveTime = 0.5f;           // 扉開閉に要する時間
    readonly float      itsDoorLimit = 120.0f;        // 扉稼働限界角度
    /// <summary>
    /// Local Y height of the gun when fully open.
    /// </summary>
    readonly float      itsGunLimit = 0.4f;           // 砲口稼働限界座標

    Transform[]         itsDoorTransform = new Transform[6];

    Transform           itsGunTransform = null;

    Vector3   itsDoorEuler = Vector3.zero;   // 姿勢角

    Vector3   itsGunPosition = Vector3.zero;  // 座標

    X02DoorMotor.enumX02DoorPhase itsDoorPhase = X02DoorMotor.enumX02DoorPhase.INIT; // 本機制御フェーズ

    float                 itsMoveRate = 0.0f;       // 扉稼働率(0:閉 ~ +1:開)

    Action                itsDoneSignal = null; // 開閉完了通知

    void Awake()
    {
        // PartsInitializer is not working here to guarantee that transform structure creation and member initialization are performed in order
        Transform a_tf_Main = transform.Find("X02");
        itsDoorTransform[0] = a_tf_Main.Find("Joint1").Find("X02Door1");
        itsDoorTransform[1] = a_tf_Main.Find("Joint2").Find("X02Door2");
        itsDoorTransform[2] = a_tf_Main.Find("Joint3").Find("X02Door3");
        itsDoorTransform[3] = a_tf_Main.Find("Joint4").Find("X02Door4");
        itsDoorTransform[4] = a_tf_Main.Find("Joint5").Find("X02Door5");
        itsDoorTransform[5] = a_tf_Main.Find("Joint6").Find("X02Door6");
        itsGunTransform = a_tf_Main.Find("Joint7").Find("X02Gun");

        itsDoorPhase = enumX02DoorPhase.CLOSE;
    }

    void Update()
    {
        switch (itsDoorPhase)
        {
            case enumX02DoorPhase.OPENING:
                // Steps of deltaTime / 0.5 give a half-second swing regardless of frame rate.
                itsMoveRate += Time.deltaTime / itsMoveTime;

                if (1.0f <= itsMoveRate)
                {
                    itsMoveRate = 1.0f;

                    Invoke("SendDoneSignal", 0.05f);    // Delay for stabilizing appearance
                    itsDoorPhase = enumX02DoorPhase.OPEN;
                }

                SetDoorTransform();
                break;

            case enumX02DoorPhase.CLOSING:
                itsMoveRate -= Time.deltaTime / itsMoveTime;

                if (itsMoveRate <= 0.0f)
                {
                    itsMoveRate = 0.0f;

                    Invoke("SendDoneSignal", 0.05f);    // Delay for stabilizing appearance
                    itsDoorPhase = enumX02DoorPhase.CLOSE;
                }

                SetDoorTransform();
                break;

            default:
                break;
        }

        void SetDoorTransform()
        {
            // The doors rotate to -120 degrees about Z when fully open; at rate 0.5 they sit at
            // -60.
            itsDoorEuler.z = -(itsDoorLimit * itsMoveRate);
            foreach (Transform a_tf_Obj in itsDoorTransform)
            {
                a_tf_Obj.localEulerAngles = itsDoorEuler;
            }

            // The gun moves only in the last third of the travel: rate 2/3 gives 0, rate 0.8 gives
            // 0.4 × 0.4 = 0.16, and rate 1 gives 0.4. When closing, it therefore retracts fully
            // within the first third of the closing time.
            itsGunPosition.y = itsGunLimit * Mathf.Max(itsMoveRate * 3.0f - 2.0f, 0.0f);
            // The X and Z of the stored position stay zero, so the gun's local X and Z are held at
            // zero too.
            itsGunTransform.localPosition = itsGunPosition;
        }
    }

    /// <summary>
    /// Called only through Invoke by name, so its name must match the strings in Update.
    /// </summary>
    private void SendDoneSignal()
    {
        // Send open/close completion signal
        itsDoneSignal();
    }

    /// <summary>
    /// Requests in any other phase are only logged, and their callback is dropped.
    /// </summary>
    public void OpenDoor(Action theDoneSignal)
    {
        if (itsDoorPhase == enumX02DoorPhase.CLOSE)
        {
            itsDoneSignal = theDoneSignal;
            itsDoorPhase = enumX02DoorPhase.OPENING;
        }
        else
        {
            LogHandler.DisplayLog("X02DoorMotor: Invalid OPEN request.");
        }
    }

    public void CloseDoor(Action theDoneSignal)
    {
        if (itsDoorPhase == enumX02DoorPhase.OPEN)
        {
            itsDoneSignal = theDoneSignal;
            itsDoorPhase = enumX02DoorPhase.CLOSING;
        }
        else
        {
            LogHandler.DisplayLog("X02DoorMotor: Invalid CLOSE request.");
        }
    }
}
