/*
 * Toggled area effect that, while on, applies a force to every other main body's DamageDetector
 * within 20 units. The force changes strength, and can change sign, in step with an audio clip:
 * the first half of the clip uses bias plus power and the second half bias minus power. Update
 * starts the clip when the effect is switched on and watches its playback position for each wrap.
 * It stops the clip only at a wrap after the effect is switched off, so a cycle always finishes.
 * itsActiveFlag is the requested state, and itsShakerFlag is whether the effect is actually
 * running.
 */
using UnityEngine;

public class ArmShakerAction : ArmamentAction
{
    //---------------------------------------------------------------------------------------

    [SerializeField] private float itsPower;			// 当たり判定の振動強度
    [SerializeField] private float itsBias;				// 当たり判定の基本力

    private AudioSource itsAudio;
    /// <summary>
    /// Sample index of the clip's midpoint, for example 22050 for a 44100-sample clip; it splits
    /// each cycle into its two phases.
    /// </summary>
    private int itsAudioHalf;
    private int itsAudioCurrent;

    private int itsShakePhase;
    private float itsShakePower;

    private ParticleSystem itsEffectEmitter;

    private bool itsActiveFlag = false;
    private bool itsShakerFlag = false;

    //---------------------------------------------------------------------------------------

    protected override void SetupArmament()
    {
        itsAudio = GetComponent<AudioSource>();
        itsAudioHalf = itsAudio.clip.samples / 2;
    }

    protected override void StartArmament()
    {
        itsEffectEmitter = itsTransform.Find("EffectEmitter").GetComponent<ParticleSystem>();

        if (itsPlayerFlag)
        {
            // Setting spatialBlend to 0 makes the player's own copy play as 2D sound, not from its
            // 3D position.
            GetComponent<AudioSource>().spatialBlend = 0;
        }
    }

    //---------------------------------------------------------------------------------------

    private void Update()
    {
        if (itsShakerFlag)
        {
            int theCurrentSample = itsAudio.timeSamples;
            // A playback position lower than the last reading means the clip went back toward its
            // start. Only then, and only if switched off, is the effect stopped, so a cycle is
            // never cut midway.
            if (theCurrentSample < itsAudioCurrent && !itsActiveFlag)
            {
                itsShakerFlag = false;
                itsAudio.Stop();
            }
            itsAudioCurrent = theCurrentSample;

            if (itsShakerFlag)
            {
                DamageDetector theBodyDetector;
                Vector3 theDistance;
                float theDistanceLength;

                Collider[] theColliders = Physics.OverlapSphere(itsTransform.position, 20f);

                if (theColliders != null && theColliders.Length > 0)
                {
                    // Phase 0 covers the first half of the clip. Entering it sets the stronger
                    // force and fires the effect emitter, once per cycle.
                    if (itsAudioCurrent < itsAudioHalf)
                    {
                        if (itsShakePhase != 0)
                        {
                            itsShakePhase = 0;
                            itsShakePower = itsBias + itsPower;

                            itsEffectEmitter.Play();
                        }
                    }
                    else if (itsShakePhase != 1)
                    {
                        itsShakePhase = 1;
                        itsShakePower = itsBias - itsPower;
                    }

                    foreach (var theCollider in theColliders)
                    {
                        theBodyDetector = theCollider.GetComponent<DamageDetector>();

                        // Skips colliders with no DamageDetector, those that are not a main body,
                        // and any part of this armament's own object.
                        if (theBodyDetector && theBodyDetector.RefMainBody()
                            && theBodyDetector.RefMainObjectId() != itsMainObjectId)
                        {
                            theDistance = itsTransform.position - theCollider.transform.position;
                            // The force falls off linearly, from full at the centre to zero at 20
                            // units. With distance 5 and shake power 3 it is (20 - 5) / 20 * 3 =
                            // 2.25. The vector points from the body toward the shaker, so a
                            // negative shake power reverses it.
                            theDistanceLength = (20f - theDistance.magnitude) / 20f * itsShakePower;

                            theBodyDetector.HitForce(theDistance.normalized * theDistanceLength, 1);
                        }
                    }
                }
            }
        }
        else if (itsActiveFlag)
        {
            itsShakerFlag = true;

            itsAudio.Play();
            // Resetting the previous reading keeps the first frame from being taken as a wrap.
            itsAudioCurrent = 0;

            // Starting in phase 1 makes the first frame in the clip's first half count as a change
            // into phase 0, which sets the power and fires the emitter.
            itsShakePhase = 1;
        }
    }

    //---------------------------------------------------------------------------------------

    protected override void TriggerOn()
    {
        // Toggles the requested state. The running effect only reacts in Update, where switching
        // off waits for the clip to wrap.
        if (itsActiveFlag)
        {
            itsActiveFlag = false;
            SendBusySignal(false);
        }
        else
        {
            itsActiveFlag = true;
            SendBusySignal(true);
        }
    }

    protected override void TriggerOut()
    {
        if (itsActiveFlag)
        {
            itsActiveFlag = false;
            SendBusySignal(false);
        }
    }

    public override bool GetStatus() => itsActiveFlag;

    //---------------------------------------------------------------------------------------

    public override int GetArmamentId() => 88;

    public override string GetDisplayName() => "Shaker";

    public override bool GetOffsetMode() => false;

    public override Vector4 GetActionRange()
    {
        return new Vector4(20f, 180f, 0, -1);
    }

    protected override int[] GetLevelTable() => new int[] { 5, 9999, 9999, 9999, 9999 };

    //=======================================================================================
}
