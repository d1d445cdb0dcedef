/*
 * Swings four D95 hammers back and forth about local Z with staggered timing, using one shared
 * phase that completes a cycle every two seconds. Each hammer's phase is the shared one plus its
 * own offset. Out of sight, each hammer freezes at zero the next time its phase crosses a half
 * point, and once all four are frozen StopMove ends the motion.
 */
using UnityEngine;

/// <summary>
/// 駆動制御 D95ハンマー用
/// </summary>
public class D95HammerMotor : EnemyMotor
{
    readonly float      itsPhaseSpeed = 1.0f / 2.0f;        // 位相変化速度
    /// <summary>
    /// The offsets are a quarter cycle apart, so the four hammers stay spread evenly over the
    /// swing.
    /// </summary>
    readonly float[]    itsPhaseOffset = { 0.125f, 0.375f, 0.625f, 0.875f };  // 各ハンマー位相オフセット

    Transform[] itsHammerTransform = new Transform[4];

    Vector3[]   itsEuler = { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero }; // 姿勢角
    float[] itsHammerPhase = new float[4];

    float itsMainPhase = 0.0f;      // 共通位相

    bool[] itsPhaseFlag = new bool[4];
    /// <summary>
    /// Only hammers with a true flag follow the swing each frame; a frozen hammer is re-enabled at
    /// its next half-point crossing while in sight.
    /// </summary>
    bool[] itsHammerFlag = { true, true, true, true };

    protected override void SetupMotor()
    {
        Transform a_tf_Main = transform.Find("D95");
        itsHammerTransform[0] = a_tf_Main.Find("Joint1").Find("D95Hammer1");
        itsHammerTransform[1] = a_tf_Main.Find("Joint2").Find("D95Hammer2");
        itsHammerTransform[2] = a_tf_Main.Find("Joint3").Find("D95Hammer3");
        itsHammerTransform[3] = a_tf_Main.Find("Joint4").Find("D95Hammer4");
    }

    protected override void MoveMotor(bool theActiveFlag)
    {
        bool a_bo_Flag;
        bool a_bo_StopFlag = true;

        // Calculate shift value by frame
        itsMainPhase += Time.deltaTime * itsPhaseSpeed;

        // Levelling
        if (1.0f < itsMainPhase)
        {
            itsMainPhase -= 1.0f;
        }

        for (int i = 0; i < 4; i++)
        {
            // With main phase 0.9 and offset 0.375, the sum 1.275 wraps to 0.275.
            itsHammerPhase[i] = (itsMainPhase + itsPhaseOffset[i]) % 1.0f;        // Range 1.0

            a_bo_Flag = (0.5f < itsHammerPhase[i]);

            // When the phase crosses the half point
            if (a_bo_Flag != itsPhaseFlag[i])
            {
                if (theActiveFlag)
                {
                    itsHammerFlag[i] = true;
                }
                else
                {
                    // All hammers look the same when not in view
                    itsHammerPhase[i] = 0.0f;
                    itsEuler[i].z = 0.0f;
                    itsHammerTransform[i].localEulerAngles = itsEuler[i];
                    itsHammerFlag[i] = false;
                }

                itsPhaseFlag[i] = a_bo_Flag;
            }

            if (itsHammerFlag[i])
            {
                // Gives a -45 to +45 degree swing: phase 0 and 0.5 map to 0 degrees, 0.25 to +45
                // and 0.75 to -45, so freezing at a crossing snaps to a pose the hammer was
                // already at.
                itsEuler[i].z = (Mathf.PingPong(itsHammerPhase[i] * 2.0f + 0.5f, 1.0f) - 0.5f) * 90.0f;
                itsHammerTransform[i].localEulerAngles = itsEuler[i];
                a_bo_StopFlag = false;
            }
        }

        if(a_bo_StopFlag)
        {
            StopMove();
        }
    }
}
