/*
 * Launches one Clingflare shell per trigger press. FireSequence first waits until a one-unit ray
 * along up is clear. It then plays the sound and spawns the prefab as a child of this transform on
 * the same layer. The level, luck and main object id go to the shell's ClingflareController. Then
 * it holds the weapon busy for 0.35 seconds.
 */
using UnityEngine;

/// <summary>
/// Controller for the ARM87 "Clingflare" armament.
/// </summary>
public class ArmClingflareAction : ArmamentAction
{
    [SerializeField]
    GameObject itsClingflarePrefab;

    AudioSource itsAudio;

    /// <summary>
    /// Passed to each shell unchanged, not turned into a multiplier here.
    /// </summary>
    int itsLuckLevel;

    bool itsFireFlag;

    //シーンがロードされた後に、一回だけ呼び出される。--------------------------------
    protected override void SetupArmament()
    {
        itsAudio = GetComponent<AudioSource>();
    }

    //攻撃ボットン TRIGGER ON の時の処理。
    protected override void TriggerOn()
    {
        // A press during a running sequence is ignored.
        if (itsFireFlag == false)
        {
            itsFireFlag = true;
            SendBusySignal(true);

            StartCoroutine(FireSequence());
        }
    }

    //--------------------------------------------------------------------------
    System.Collections.IEnumerator FireSequence()
    {
        RaycastHit theHitinfo;

        // Firing waits as long as anything lies within one unit along the up axis; the raycast
        // uses its default layer mask.
        yield return new WaitWhile(() => Physics.Raycast(itsTransform.position, itsTransform.up, out theHitinfo, 1f));

        itsAudio.Play();
        GameObject theShell = Instantiate(itsClingflarePrefab, itsTransform.position, itsTransform.rotation, itsTransform);

        ClingflareController theController = theShell.GetComponent<ClingflareController>();
        theShell.layer = gameObject.layer;
        theController.SetupShell(itsRuntimeLevel, itsLuckLevel, itsMainObjectId);

        // Lockout after launching; only then are the fire flag and busy signal cleared.
        yield return new WaitForSeconds(0.35f);
        itsFireFlag = false;
        SendBusySignal(false);
    }

    //Luck値を設定する。
    void SetLuckLevel(int theLevel)
    {
        itsLuckLevel = theLevel;
    }

    //発射フラグを返す。
    public override bool GetStatus()
    {
        return itsFireFlag;
    }

    //-------------------------------------------------------------------
    //アビブリティー用。

    public override int GetArmamentId()
    {
        return 87;
    }

    public override string GetDisplayName()
    {
        return "Clingflare";
    }

    public override Vector4 GetActionRange()
    {
        return new Vector4(45, 0, 1, 0.4f);
    }

    protected override int[] GetLevelTable()
    {
        return new[] { 5, 9999, 9999, 9999, 9999 };
    }
}
