/*
 * Toggles a flower particle emitter. TriggerOn flips between playing and stopped, and TriggerOut
 * forces it to stop. The busy signal always matches itsActiveFlag. StartArmament only finds the
 * emitter; no power rate or collision layer is set here.
 */
using UnityEngine;

// Armament Action (Flowerstorm)

public class ArmFlowerstormAction : ArmamentAction
{
    private ParticleSystem itsFlowerEmitter;
    private bool itsActiveFlag;


    protected override void StartArmament()
    {
        // FlowerEmitter
        itsFlowerEmitter = itsTransform.Find("FlowerEmitter").GetComponent<ParticleSystem>();
    }


    // trigger on event
    protected override void TriggerOn()
    {
        // A second TriggerOn turns the storm off, so one input both starts and stops it.
        if (itsActiveFlag)
        {
            itsActiveFlag = false;
            // Stop() halts emission; flowers already emitted finish their lifetime.
            itsFlowerEmitter.Stop();
            SendBusySignal(false);  // v11.4
        }
        else
        {
            itsActiveFlag = true;
            itsFlowerEmitter.Play();
            SendBusySignal(true);  // v11.4
        }
    }


    // trigger out event
    protected override void TriggerOut()
    {
        // The guard avoids sending a redundant busy-off signal when already stopped.
        if (itsActiveFlag)
        {
            itsActiveFlag = false;
            itsFlowerEmitter.Stop();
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
        return 3;
    }

    public override string GetDisplayName()
    {
        return "Flowerstorm";
    }

    public override bool GetOffsetMode()
    {
        return false;
    }

    public override Vector4 GetActionRange()
    {
        return new Vector4(160f, 180f, 0f, -1f);
    }

    protected override int[] GetLevelTable()
    {
        return new int[] { 3, 9999, 9999, 9999, 9999 };
    }
}
