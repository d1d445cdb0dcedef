/*
 * Runs a fire sequence as a coroutine. It first waits until no foreign collider is within 2.5
 * units. It then raises the FireHead while its Turret swings, growing a detection sphere around
 * the head until a ray reaches a foreign collider, and that sets off an explosion at the head.
 * StartArmament finds the Pivot/Turret/FireHead hierarchy and scales both damage emitters by
 * level. Update animates head height and turret angle while itsTurnFlag is set, and FireSequence
 * owns that flag. The sequence repeats while itsFireFlag stays set; a second TriggerOn or a
 * TriggerOut ends it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArmHotflailAction : ArmamentAction
{
    Transform  itsPivot;
    Transform  itsTurret;
    Transform  itsHead;
    Transform  itsExp;
    ParticleSystem itsEffectEmitter;
    ParticleSystem itsFireEmitter;
    ParticleSystem itsExpEmitter;
    /// <summary>
    /// World rotation of Pivot, captured at the start of each swing; Update reapplies it every
    /// frame so the pivot keeps that orientation while the carrier moves.
    /// </summary>
    Quaternion itsStartRotation;
    AudioSource   itsAudio;

    /// <summary>
    /// Head local position that every swing starts from.
    /// </summary>
    Vector3  itsHeadBase;
    /// <summary>
    /// Set while the coroutine runs; stops TriggerOn from starting a second one.
    /// </summary>
    bool     itsActiveFlag;
    /// <summary>
    /// Cleared to ask the coroutine to finish at its next check.
    /// </summary>
    bool     itsFireFlag;
    /// <summary>
    /// Set by FireSequence while the head rises and swings; cleared on a blast or when the swing
    /// ends.
    /// </summary>
    bool     itsTurnFlag;
    // Start is called before the first frame update
    protected override void StartArmament()
    {
        itsPivot         = itsTransform.Find("Pivot");
        itsTurret        = itsPivot.Find("Turret");
        itsHead          = itsTurret.Find("FireHead");
        itsExp           = itsTurret.Find("ExpEmitter");
        itsEffectEmitter = itsHead.Find("EffectEmitter").GetComponent<ParticleSystem>();
        itsFireEmitter   = itsHead.Find("FireEmitter").GetComponent<ParticleSystem>();
        itsExpEmitter    = itsExp.GetComponent<ParticleSystem>();
        itsAudio         = itsHead.GetComponent<AudioSource>();
        
        var theLocalPosition = itsPivot.localPosition;
        // Negating the armament's own local height puts the pivot back at the parent's height, as
        // long as this transform is neither rotated nor scaled.
        theLocalPosition.y        = itsTransform.localPosition.y * -1.0f;
        itsPivot.localPosition = theLocalPosition;

        // head base position
        itsHeadBase   = itsHead.localPosition;
        // Only the height is replaced, with 0.8 times the armament's local height; x and z keep
        // the head's placement.
        itsHeadBase.y = itsTransform.localPosition.y * 0.8f;

        itsFireEmitter.GetComponent<RadiusDamage>().SetPowerRate(itsRuntimeLevel);
        itsExpEmitter.GetComponent<RadiusDamage>().SetPowerRate(itsRuntimeLevel);
    }

    // Update is called once per frame
    void Update()
    {
        if (itsTurnFlag)
        {
            // direction turn for fire
            var  theHeadPosition = itsHead.localPosition;
            float theHeight   = theHeadPosition.y;
            // Moves the height toward 29.5 at up to 20 units per second, slowing as it gets close:
            // at height 19.5 the step is 10 × deltaTime.
            theHeight         += Mathf.Clamp(29.5f - theHeight, -20f, 20f) * Time.deltaTime;
            itsPivot.rotation  =  itsStartRotation;
            // The turret turns at −90 degrees per second, scaled by clamp01(height/2 − 1): no turn
            // below height 2, half rate at 3, full rate from 4.
            itsTurret.Rotate(Vector3.forward * (-90f * Mathf.Clamp01(theHeight * 0.5f - 1f) * Time.deltaTime));
            theHeadPosition.y =  theHeight;
            itsHead.localPosition = theHeadPosition;
        }
    }

    protected override void TriggerOn()
    {
        // The first press starts the sequence; a press while it runs only clears itsFireFlag,
        // which lets the coroutine wind down.
        if (itsActiveFlag == false)
        {
            itsActiveFlag = true;
            itsFireFlag   = true;
            StartCoroutine(FireSequence());
            SendBusySignal(true);
            return;
        }

        itsFireFlag = false;
    }
    protected override void TriggerOut()
    {
        if (itsActiveFlag)
        {
            itsFireFlag = false;
        }
    }

    IEnumerator FireSequence()
    {
        while (itsFireFlag)
        {
            // wait until no enemy
            var  theWaitFlag  = true;
            // Checked every 0.1 s. Any collider in range that has no DamageDetector, or that
            // belongs to another main object, keeps it waiting; this object's own colliders are
            // ignored.
            while ((itsFireFlag) && (theWaitFlag))
            {
                theWaitFlag = false;
                var theHitObjects = Physics.OverlapSphere(itsTransform.position, 2.5f, itsTargetLayer);
                if ((theHitObjects != null) && (theHitObjects.Length != 0))
                {
                    foreach (var theHit in theHitObjects)
                    {
                        var theHitObject = theHit.GetComponent<DamageDetector>();
                        if ((theHitObject == null) || 
                            ((theHitObject !=null) && (theHitObject.RefMainObjectId() != itsMainObjectId)))
                        {
                            theWaitFlag = true;
                            break;
                        }
                    }
                }
                yield return new WaitForSeconds(0.1f);
            }

            if (itsFireFlag)
            {
                // Head, turret and pivot are reset before each swing so the animation always
                // starts from the same pose.
                itsHead.localPosition = itsHeadBase;
                itsHead.localRotation = Quaternion.identity;
                itsTurret.localRotation = Quaternion.identity;
                itsPivot.localRotation   = Quaternion.identity;
                itsStartRotation      = itsPivot.rotation;
                itsEffectEmitter.Play();
                itsTurnFlag = true;
                yield return new WaitForSeconds(0.2f);
                // fire out
                itsFireEmitter.Play();
                // hit to blast  enemy
                var theHitRange = 0.5f;
                while ((itsFireFlag) && (itsTurnFlag))
                {
                    var theOrigin = itsHead.position;
                    // The radius grows by 0.5 per 0.1 s tick, up to 7.5: it is 1.0 on the first
                    // check and reaches 7.5 after 14 checks, about 1.4 s.
                    theHitRange = theHitRange < 7.5f ? Mathf.Min(theHitRange+0.5f, 7.5f) : theHitRange;
                    var theHitObjects = Physics.OverlapSphere(theOrigin, theHitRange, itsTargetLayer);
                    if ((theHitObjects != null) && (theHitObjects.Length != 0))
                    {
                        foreach (var theHit in theHitObjects)
                        {
                            var theHitObject = theHit.GetComponent<DamageDetector>();
                            if ((theHitObject == null) || 
                                ((theHitObject != null) && (theHitObject.RefMainObjectId() != itsMainObjectId)))
                            {
                                var theDirection = (theHit.bounds.center - theOrigin);
                                // Raycast with no layer mask toward the collider's bounds centre;
                                // any hit along that segment counts and sets off the blast at the
                                // head.
                                if (Physics.Raycast(theOrigin, theDirection, theDirection.magnitude))
                                {
                                    // blast
                                    itsExp.position = theOrigin;
                                    itsExpEmitter.Play();
                                    itsAudio.Play();
                                    itsTurnFlag = false;
                                    break;
                                }
                            }
                        }
                    }
                    yield return new WaitForSeconds(0.1f);
                }

                // finish
                itsTurnFlag = false;
                itsFireEmitter.Stop();
                itsEffectEmitter.Stop();
                var  theHoldTime = Time.time + 1.0f;
                while ((itsFireFlag) && (Time.time < theHoldTime))
                {
                    yield return new WaitForSeconds(0.1f);
                }
            }

            // Yields one frame before the outer loop goes back to waiting for the area to clear.
            yield return null;
        }

        // Only reached once itsFireFlag is false, which lets TriggerOn start a new sequence.
        itsActiveFlag = false;
        SendBusySignal(false);
    }

    public override bool GetStatus()
    {
        return itsActiveFlag;
    }
    public override int GetArmamentId()
    {
        return 10;
    }
    public override string GetDisplayName()
    {
        return "Hotflail";
    }
    public override Vector4 GetActionRange()
    {
        return new Vector4(35.0f, 180.0f, 1.0f, -1.0f);
    }

    protected override int[] GetLevelTable()
    {
        return new int[]{5, 15, 50, 150, 500};
    }
}
