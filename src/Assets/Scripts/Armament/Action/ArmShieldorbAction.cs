/*
 * Toggled shield that instantiates a shield orb prefab under the armament and configures it with
 * owner, level, luck and collision layer. It also registers the orb with a parent ThrustMotor when
 * there is one. As an IShieldInterlock, switching it on locks out other shield armaments on the
 * same parent. The first activation scans the parent's children for them and caches the result for
 * later activations. Update notices when the orb has been destroyed elsewhere and clears the on
 * state.
 */
using UnityEngine;

public class ArmShieldorbAction : ArmamentAction, IShieldInterlock
{
    //---------------------------------------------------------------------------------------

    [SerializeField] private GameObject itsBodyPrefab;

    private GameObject itsBody;
    private ThrustMotor itsThrustMotor;

    private int itsLuckLevel;

    /// <summary>
    /// Shields to lock out on activation. This is filled only by the first activation and reused
    /// afterwards.
    /// </summary>
    private IShieldInterlock[] itsOtherShield;

    private enum enumInterlockStatus { INIT, NONE, ACTIVE };
    /// <summary>
    /// Without an initializer this starts at INIT, the first enum value, which triggers the
    /// one-time scan.
    /// </summary>
    private enumInterlockStatus itsInterlockStatus;

    private bool itsActiveFlag = false;

    //---------------------------------------------------------------------------------------

    protected override void StartArmament()
    {
        itsThrustMotor = itsTransform.parent?.GetComponent<ThrustMotor>();
    }

    private void Update()
    {
        // Unity's null comparison is also true for a destroyed object, so an orb removed by other
        // code switches this armament off.
        if (itsActiveFlag && itsBody == null)
        {
            itsActiveFlag = false;
            SendBusySignal(false);
        }
    }

    private void SetLuckLevel(int theLuckLevel)
    {
        itsLuckLevel = theLuckLevel;

        // If an orb is already live, it takes the new luck level immediately; otherwise the value
        // is used at the next activation.
        if (itsBody != null)
        {
            itsBody.GetComponent<ShieldorbController>().SetShieldLevel(itsRuntimeLevel, itsLuckLevel);
        }
    }

    //---------------------------------------------------------------------------------------

    protected override void TriggerOn()
    {
        if (itsActiveFlag)
        {
            itsActiveFlag = false;
            SendBusySignal(false);

            if (itsBody != null)
            {
                Destroy(itsBody);
                itsBody = null;
            }
            if (itsThrustMotor) itsThrustMotor.SetShieldObject(null);
        }
        else
        {
            switch (itsInterlockStatus)
            {
                case enumInterlockStatus.INIT:
                    // This includes inactive children and this component itself, so a Length above
                    // 1 means at least one other shield exists.
                    var theShields = itsTransform.parent.GetComponentsInChildren<IShieldInterlock>(true);
                    if (theShields != null && theShields.Length > 1)
                    {
                        int theCount = 0;
                        // The array is sized Length - 1 to leave room for everything but this
                        // component, then trimmed to the real count.
                        itsOtherShield = new IShieldInterlock[theShields.Length - 1];
                        for (int i = 0; i < theShields.Length; i++)
                        {
                            // Each found shield decides whether it counts as "other". For this
                            // class the answer is false when the ids are equal, so this component
                            // and other Shieldorbs are left out. For example, three found shields
                            // with one reporting true leave an array of length 1.
                            if (theShields[i].CheckOtherShield(GetArmamentId()))
                            {
                                theShields[i].LockoutShield();
                                itsOtherShield[theCount] = theShields[i];
                                theCount++;
                            }
                        }
                        System.Array.Resize(ref itsOtherShield, theCount);
                        // ACTIVE is set even if no shield matched; later activations then loop
                        // over an empty array.
                        itsInterlockStatus = enumInterlockStatus.ACTIVE;
                    }
                    else
                    {
                        // With no other shields, later activations skip the interlock entirely and
                        // never rescan.
                        itsInterlockStatus = enumInterlockStatus.NONE;
                    }
                    break;

                case enumInterlockStatus.ACTIVE:
                    // Later activations use the cached list, so shields added to the parent after
                    // the first activation are not locked out.
                    foreach (var theShield in itsOtherShield)
                    {
                        theShield.LockoutShield();
                    }
                    break;
            }

            itsActiveFlag = true;
            SendBusySignal(true);

            // Parenting the orb to the armament makes it follow the armament's position and
            // rotation.
            itsBody = Instantiate(itsBodyPrefab, itsTransform.position, itsTransform.rotation, itsTransform);

            var theShieldorbController = itsBody.GetComponent<ShieldorbController>();

            theShieldorbController.SetOwner(gameObject);
            theShieldorbController.SetShieldLevel(itsRuntimeLevel, itsLuckLevel);

            // Player armaments use the PlayerShield layer and EnemyBodyS armaments use
            // EnemyShield; any other layer is passed through unchanged.
            if (gameObject.layer == itsPlayerLayer)
            {
                theShieldorbController.SetLayer(LayerMask.NameToLayer("PlayerShield"));
            }
            else if (gameObject.layer == LayerMask.NameToLayer("EnemyBodyS"))
            {
                theShieldorbController.SetLayer(LayerMask.NameToLayer("EnemyShield"));
            }
            else
            {
                theShieldorbController.SetLayer(gameObject.layer);
            }

            if (itsThrustMotor) itsThrustMotor.SetShieldObject(itsBody);
        }
    }

    protected override void TriggerOut()
    {
        if (itsActiveFlag)
        {
            itsActiveFlag = false;
            SendBusySignal(false);

            if (itsBody != null)
            {
                Destroy(itsBody);
                itsBody = null;
            }
            if (itsThrustMotor) itsThrustMotor.SetShieldObject(null);
        }
    }

    /// <summary>
    /// Other shields call this when they switch on; it switches this shield off through the same
    /// path as TriggerOut.
    /// </summary>
    public void LockoutShield() => TriggerOut();

    /// <summary>
    /// Returns false for a Shieldorb id, so Shieldorbs never lock each other out, or themselves.
    /// </summary>
    public bool CheckOtherShield(int theArmamentId) => theArmamentId != GetArmamentId();

    public override bool GetStatus() => itsActiveFlag;

    //---------------------------------------------------------------------------------------

    public override int GetArmamentId() => 63;

    public override string GetDisplayName() => "Shieldorb";

    public override bool GetOffsetMode() => false;

    public override Vector4 GetActionRange()
    {
        return new Vector4(30f, 180f, 0, -1);
    }

    protected override int[] GetLevelTable() => new int[] { 5, 15, 50, 150, 500 };

    //=======================================================================================
}
