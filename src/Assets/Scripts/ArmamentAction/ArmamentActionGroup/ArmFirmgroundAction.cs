/*
 * Anchors the parent body in place while active. TriggerOn toggles the anchor on and off, and
 * TriggerOut forces it off. Turning the anchor on records the current position. While it is
 * active, each Update pulls the parent ThrustMotor back toward that point with a capped spring
 * force and adds drag of itsAnchorWeight. Without a ThrustMotor on the parent, the effect and busy
 * signal still toggle, but no force is applied.
 */
using UnityEngine;

// Armament Action (Firmground)

public class ArmFirmgroundAction : ArmamentAction
{
    /// <summary>
    /// Drag passed to the ThrustMotor every active frame.
    /// </summary>
    [SerializeField] private float itsAnchorWeight;
    /// <summary>
    /// Spring strength: force per unit of distance from the anchor, before the 1000 cap.
    /// </summary>
    [SerializeField] private float itsRecoverForce;

    private AudioSource itsAudio;
    private GameObject itsEffect;
    private ThrustMotor itsThrustMotor;
    private Vector3 itsAnchorPoint;
    private bool itsActiveFlag;


    protected override void SetupArmament()
    {
        itsAudio = GetComponent<AudioSource>();
    }

    protected override void StartArmament()
    {
        // Initial anchor only; TriggerOn overwrites it whenever the anchor turns on.
        itsAnchorPoint = itsTransform.position;

        // Effect
        itsEffect = itsTransform.Find("EffectSprite").gameObject;
        itsEffect.GetComponent<SpriteRenderer>().sprite = ArmamentSpritesProvider.GetFirmground();

        // ThrustMotor
        itsThrustMotor = itsTransform.parent ? itsTransform.parent.GetComponent<ThrustMotor>() : null;

        if (itsPlayerFlag)
        {
            itsAudio.spatialBlend = 0;
        }
    }


    private void Update()
    {
        if (itsActiveFlag && itsThrustMotor)
        {
            Vector3 tmpAnchorVector = itsAnchorPoint - itsTransform.position;
            float tmpAnchorDistance = tmpAnchorVector.magnitude;

            // Within 0.1 units of the anchor, no pull is applied, though drag still is.
            if (0.1f < tmpAnchorDistance)
            {
                // The force is distance times itsRecoverForce, capped at 1000. For example, with
                // itsRecoverForce 300, a distance of 2 gives 600 and a distance of 5 gives 1500,
                // which is clamped to 1000.
                Vector3 tmpAnchorForce = tmpAnchorVector.normalized * Mathf.Min(tmpAnchorDistance * itsRecoverForce, 1000f);
                itsThrustMotor.AddExternalForce(tmpAnchorForce);  // v11.4
            }

            // Applied every active frame, including inside the 0.1 dead zone.
            itsThrustMotor.AddExternalDrag(itsAnchorWeight);  // v11.4
        }
    }


    // trigger on event
    protected override void TriggerOn()
    {
        if (itsActiveFlag)
        {
            itsActiveFlag = false;
            itsEffect.SetActive(false);
            SendBusySignal(false);  // v11.4
        }
        else
        {
            itsActiveFlag = true;
            // Re-anchors at the current position on each activation, not at the start position.
            itsAnchorPoint = itsTransform.position;
            itsAudio.Play();
            itsEffect.SetActive(true);
            SendBusySignal(true);  // v11.4
        }
    }


    // trigger out event
    protected override void TriggerOut()
    {
        if (itsActiveFlag)
        {
            itsActiveFlag = false;
            itsEffect.SetActive(false);
            SendBusySignal(false);  // v11.4
        }
    }


    // action status refer method
    public override bool GetStatus()
    {
        return itsActiveFlag;
    }


    // static info refer methods ==========

    public override int GetArmamentId()
    {
        return 19;
    }

    public override string GetDisplayName()
    {
        return "Firmground";
    }

    public override bool GetOffsetMode()
    {
        return false;
    }

    public override Vector4 GetActionRange()
    {
        return new Vector4(0f, 180f, 0f, -1f);
    }

    protected override int[] GetLevelTable()
    {
        return new int[] { 5, 9999, 9999, 9999, 9999 };
    }
}
