/*
 * Fires a single Spherebuster shell per press. It instantiates the prefab under the armament and
 * copies the armament's layer onto the shell and onto its EffectEmitter and Spherebuster children.
 * It then configures the shell with level, luck, owner id and target layer, and stays busy for
 * 1.95 seconds. Invoke calls FireOut by name after that delay, and FireOut clears the flag.
 */
using UnityEngine;

public class ArmSpherebusterAction : ArmamentAction
{
    //---------------------------------------------------------------------------------------

    [SerializeField] private GameObject itsSpherebusterPrefab;

    private int itsShellLevel = 1;
    private int itsLuckLevel;

    private bool itsFireFlag = false;

    //---------------------------------------------------------------------------------------

    protected override void StartArmament()
    {
        // The shell level is fixed from the runtime level when the armament starts.
        itsShellLevel = itsRuntimeLevel;
    }

    //---------------------------------------------------------------------------------------

    protected override void TriggerOn()
    {
        // Presses during the 1.95-second busy period are ignored.
        if (!itsFireFlag)
        {
            itsFireFlag = true;
            SendBusySignal(true);

            // The shell is spawned with world-identity rotation, not the armament's rotation, but
            // is still parented to the armament.
            var theSpherebuster = Instantiate(itsSpherebusterPrefab, itsTransform.position, Quaternion.identity, 
                                                                                            itsTransform);

            theSpherebuster.layer = gameObject.layer;
            theSpherebuster.transform.Find("EffectEmitter").gameObject.layer = gameObject.layer;
            theSpherebuster.transform.Find("Spherebuster").gameObject.layer = gameObject.layer;

            theSpherebuster.GetComponent<SpherebusterController>().SetupShell(itsShellLevel, itsLuckLevel, 
                                                                                    itsMainObjectId, itsTargetLayer);

            // Invoke finds FireOut by its name string, so renaming the method would leave the
            // armament busy forever with no compile error.
            Invoke("FireOut", 1.95f);
        }
    }

    private void FireOut()
    {
        itsFireFlag = false;
        SendBusySignal(false);
    }

    private void SetLuckLevel(int theLevel)
    {
        // Stored only; the value reaches the next shell fired.
        itsLuckLevel = theLevel;
    }

    public override bool GetStatus() => itsFireFlag;

    //---------------------------------------------------------------------------------------

    public override int GetArmamentId() => 17;

    public override string GetDisplayName() => "Spherebuster";

    public override bool GetOffsetMode() => false;

    public override Vector4 GetActionRange()
    {
        return new Vector4(18f, 180f, 0.05f, 2f);
    }

    protected override int[] GetLevelTable() => new int[] { 5, 15, 50, 150, 500 };

    //=======================================================================================
}
