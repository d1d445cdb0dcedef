using System;
using UnityEngine;

public class EnemyX70bController : EnemyController
{
    private enum enumG12bDockPhase
    {
        INIT,
        ON,
        OFF,
        OUT
    }

    private float itsLifeTime = float.PositiveInfinity;
    private enumG12bDockPhase itsDockPhase;
    private Action itsChildLostSignal;

    protected override void StartControl()
    {
        itsDockPhase = enumG12bDockPhase.ON;
    }

    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        switch (itsDockPhase)
        {
            case enumG12bDockPhase.ON:
                itsNavigator.TurnLeft();
                break;
            case enumG12bDockPhase.OFF:
                itsNavigator.GoFree();
                if (itsLifeTime < Time.time)
                {
                    itsDockPhase = enumG12bDockPhase.OUT;
                    GetComponent<LifeManager>().ForceEnding();
                }
                break;
        }
    }

    private void DockingAction(bool theStatus)
    {
        if (!theStatus)
        {
            itsDockPhase = enumG12bDockPhase.OFF;
            itsLifeTime = Time.time + UnityEngine.Random.Range(0.1F, 0.6F);
        }
    }

    private void LifeEnding()
    {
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
