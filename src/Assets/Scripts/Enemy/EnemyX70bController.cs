/*
 * Controls one pod of the four-pod core. While docked it turns left, and after undocking it roams
 * free until a random delay passes, then forces its own ending. LifeEnding fires the delegate set
 * by SetDelegate, which lets the core hear about the loss.
 */
using System;
using UnityEngine;

public class EnemyX70bController : EnemyController
{
    private enum enumX70bDockPhase
    {
        INIT,
        ON,
        OFF,
        OUT
    }

    private float itsLifeTime = float.PositiveInfinity;
    private enumX70bDockPhase itsDockPhase;
    private Action itsChildLostSignal;

    protected override void StartControl()
    {
        itsDockPhase = enumX70bDockPhase.ON;
    }

    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        switch (itsDockPhase)
        {
            case enumX70bDockPhase.ON:
                itsNavigator.TurnLeft();
                break;
            case enumX70bDockPhase.OFF:
                itsNavigator.GoFree();
                if (itsLifeTime < Time.time)
                {
                    // Switching to OUT first keeps ForceEnding to a single call.
                    itsDockPhase = enumX70bDockPhase.OUT;
                    GetComponent<LifeManager>().ForceEnding();
                }
                break;
        }
    }

    private void DockingAction(bool theStatus)
    {
        if (!theStatus)
        {
            itsDockPhase = enumX70bDockPhase.OFF;
            // The delay is 0.1 to 0.6 s, so pods released together end at staggered times.
            itsLifeTime = Time.time + UnityEngine.Random.Range(0.1F, 0.6F);
        }
    }

    private void LifeEnding()
    {
        // Nothing is signalled if SetDelegate was never called.
        itsChildLostSignal?.Invoke();
    }

    public void SetDelegate(Action theChildLostSignal)
    {
        itsChildLostSignal = theChildLostSignal;
    }

    public override int RefEnemyId()
    {
        return 70;
    }
}
