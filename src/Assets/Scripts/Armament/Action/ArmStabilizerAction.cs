/*
 * Toggled anchor that, while on and placed under a ThrustMotor, adds drag to that motor whenever
 * the thrust magnitude is below 0.25. It shows an effect sprite and plays a sound each time it
 * switches into the anchored state. Without a ThrustMotor the sprite simply follows the on/off
 * state. itsAnchorFlag tracks whether drag currently applies and is reset on every toggle.
 */
using UnityEngine;

public class ArmStabilizerAction : ArmamentAction
{
    //---------------------------------------------------------------------------------------

    [SerializeField] private float itsAnchorWeight;

    private GameObject itsEffect;
    private AudioSource itsAudio;
    private ThrustMotor itsThrustMotor;

    private bool itsActiveFlag = false;
    private bool itsAnchorFlag = false;

    //---------------------------------------------------------------------------------------

    protected override void SetupArmament()
    {
        itsAudio = GetComponent<AudioSource>();
    }

    protected override void StartArmament()
    {
        itsEffect = itsTransform.Find("EffectSprite").gameObject;

        itsEffect.GetComponent<SpriteRenderer>().sprite = ArmamentSpritesProvider.GetStabilizer();

        itsThrustMotor = itsTransform.parent?.GetComponent<ThrustMotor>();

        // Without a motor the sprite follows the current on state; with one it is left alone here
        // and Update shows it when anchoring.
        if (!itsThrustMotor) itsEffect.SetActive(itsActiveFlag);

        if (itsPlayerFlag) itsAudio.spatialBlend = 0;
    }

    private void Update()
    {
        if (itsActiveFlag && itsThrustMotor)
        {
            // For example, a thrust of -0.1 anchors and a thrust of 0.3 does not; the sign is
            // ignored.
            bool theNewFlag = Mathf.Abs(itsThrustMotor.GetThrust()) < 0.25f;

            if (theNewFlag != itsAnchorFlag)
            {
                itsAnchorFlag = theNewFlag;

                itsEffect.SetActive(itsAnchorFlag);
                if (itsAnchorFlag) itsAudio.Play();
            }

            if (itsAnchorFlag)
            {
                itsThrustMotor.AddExternalDrag(itsAnchorWeight);
            }
        }
    }

    //---------------------------------------------------------------------------------------

    protected override void TriggerOn()
    {
        itsActiveFlag = !itsActiveFlag;
        // Clearing the anchor makes the next Update re-check the thrust, so switching back on
        // replays the sound if the thrust is still low.
        itsAnchorFlag = false;

        // With a motor the sprite is hidden here and shown by Update only once anchored.
        itsEffect.SetActive(itsActiveFlag && !itsThrustMotor);
        SendBusySignal(itsActiveFlag);
    }

    protected override void TriggerOut()
    {
        if (itsActiveFlag)
        {
            itsActiveFlag = false;
            itsAnchorFlag = false;

            itsEffect.SetActive(false);
            SendBusySignal(false);
        }
    }

    public override bool GetStatus() => itsActiveFlag;

    //---------------------------------------------------------------------------------------

    public override int GetArmamentId() => 53;

    public override string GetDisplayName() => "Stabilizer";

    public override bool GetOffsetMode() => false;

    public override Vector4 GetActionRange()
    {
        return new Vector4(0, 180, 0, -1);
    }

    protected override int[] GetLevelTable() => new int[] { 5, 9999, 9999, 9999, 9999 };

    //=======================================================================================
}
