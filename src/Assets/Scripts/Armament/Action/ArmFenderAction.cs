/*
 * Implements a toggled push-away field. Each TriggerOn flips the active state, and while active,
 * Update pushes away every other object within 4.5 units that carries a DamageDetector. The effect
 * sprite's alpha pulses between 0.4 and 0.8 while the field is active. Once the field is off, the
 * alpha keeps falling until it drops below 0.4, and then the sprite is hidden. StartArmament must
 * run before Update or TriggerOn, because it assigns the effect object and renderer that both use.
 */
using UnityEngine;

// Armament Action (Fender)

public class ArmFenderAction : ArmamentAction
{
    [SerializeField] private float itsPower;
    /// <summary>
    /// Lower and upper bounds of the alpha pulse; the fade-out ends only once alpha drops below the
    /// lower bound.
    /// </summary>
    private static readonly float itsEffectMin = 0.4f;
    private static readonly float itsEffectMax = 0.8f;
    /// <summary>
    /// Alpha change per second; its sign is the pulse direction. At 1 per second, one sweep from
    /// 0.4 to 0.8 takes about 0.4 seconds.
    /// </summary>
    private float itsEffectSpeed = 1f;
    private GameObject itsEffect;
    private SpriteRenderer itsEffectRenderer;
    private AudioSource itsAudio;
    private float itsEffectAlpha;
    private Color itsEffectColor;
    /// <summary>
    /// True while the sprite is animating, which can outlast itsActiveFlag during the fade-out.
    /// </summary>
    private bool itsEffectFlag;
    private bool itsActiveFlag;

    protected override void SetupArmament()
    {
        itsAudio = GetComponent<AudioSource>();
    }

    protected override void StartArmament()
    {
        // Effect
        itsEffect = itsTransform.Find("EffectSprite").gameObject;
        itsEffectRenderer = itsEffect.GetComponent<SpriteRenderer>();
        itsEffectRenderer.sprite = ArmamentSpritesProvider.GetFender();
        itsEffectColor = itsEffectRenderer.color;

        if (itsPlayerFlag)
        {
            itsAudio.spatialBlend = 0;
        }
    }

    private void Update()
    {
        if (itsActiveFlag)
        {
            // Uses the same 4.5 radius as the first component returned by GetActionRange.
            Collider[] tmpColliderArray = Physics.OverlapSphere(itsTransform.position, 4.5f);

            if (tmpColliderArray != null)
            {
                DamageDetector tmpDamageDetector;
                Vector3 tmpForce;

                foreach (Collider tmpCollider in tmpColliderArray)
                {
                    tmpDamageDetector = tmpCollider.GetComponent<DamageDetector>();

                    // Skips colliders without a detector, detectors whose RefMainBody is false,
                    // and any part of this armament's own main object.
                    if (tmpDamageDetector && tmpDamageDetector.RefMainBody() && tmpDamageDetector.RefMainObjectId() != itsMainObjectId)
                    {
                        // The push points outward from this transform and has magnitude itsPower
                        // at any distance. For example, a target 3 units along +x with itsPower 10
                        // gets (10,0,0).
                        tmpForce = (tmpCollider.transform.position - itsTransform.position).normalized * itsPower;
                        tmpDamageDetector.HitForce(tmpForce, 3);
                    }
                }
            }
        }

        if (itsEffectFlag)
        {
            itsEffectAlpha += itsEffectSpeed * Time.deltaTime;

            // Rising phase: the direction flips once the alpha reaches the upper bound.
            if (0f < itsEffectSpeed)
            {
                if (itsEffectMax <= itsEffectAlpha)
                {
                    itsEffectSpeed *= -1f;
                }
            }
            else
            {
                if (itsEffectAlpha < itsEffectMin)
                {
                    // Still active, so bounce back up; otherwise finish the fade by resetting
                    // alpha and hiding the sprite.
                    if (itsActiveFlag)
                    {
                        itsEffectSpeed *= -1f;
                    }
                    else
                    {
                        itsEffectAlpha = 0f;
                        itsEffectFlag = false;
                        itsEffect.SetActive(false);
                    }
                }
            }

            itsEffectColor.a = itsEffectAlpha;
            itsEffectRenderer.color = itsEffectColor;
        }
    }


    // trigger on event
    protected override void TriggerOn()
    {
        // Toggling off does not hide the sprite here; Update fades it out instead.
        itsActiveFlag = !itsActiveFlag;

        if (itsActiveFlag)
        {
            itsAudio.Play();
            // Forces the pulse to start upward even if the previous cycle ended while falling.
            itsEffectSpeed = Mathf.Abs(itsEffectSpeed);
            itsEffectAlpha = itsEffectMin;
            itsEffectColor.a = itsEffectAlpha;
            itsEffectRenderer.color = itsEffectColor;
            itsEffect.SetActive(true);
            itsEffectFlag = true;
        }

        SendBusySignal(itsActiveFlag);
    }


    // trigger out event
    protected override void TriggerOut()
    {
        // Hides the sprite at once, but itsEffectFlag stays set. Update keeps changing alpha on
        // the hidden sprite until it drops below the minimum, and then clears the flag.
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
        return 85;
    }

    public override string GetDisplayName()
    {
        return "Fender";
    }

    public override bool GetOffsetMode()
    {
        return false;
    }

    public override Vector4 GetActionRange()
    {
        return new Vector4(4.5f, 180f, 0f, -1f);
    }

    protected override int[] GetLevelTable()
    {
        return new int[] { 5, 9999, 9999, 9999, 9999 };
    }
}
