/*
 * Drives one chain segment through its docking phases. While docked it fires and turns with the
 * chain, and once undocked it drifts free until a timeout and then destroys itself. Release sets
 * the timeout and asks the DockingController to undock, and DockingAction(false) is what switches
 * the phase to OFF.
 */
using UnityEngine;

public class EnemyX38bController : EnemyController
{
    private enum enumX38bDockPhase
    {
        INIT,
        ON,
        OFF,
        OUT
    }

    /// <summary>
    /// This stays infinite until Release runs, so an undock without Release never reaches the
    /// timeout.
    /// </summary>
    private float itsLifeTime = float.PositiveInfinity;
    private enumX38bDockPhase itsDockPhase;

    protected override void StartControl()
    {
        itsDockPhase = enumX38bDockPhase.ON;
    }

    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        (float angle, float distance, float speed, float cameraDistance) = theTargetInfo;

        switch (itsDockPhase)
        {
            case enumX38bDockPhase.ON:
                if (distance < 50)
                    itsGunner.FireDirection(angle, distance, speed);

                if (cameraDistance < 302)
                    itsNavigator.TurnLeft();
                else
                    itsNavigator.GoIdle();
                break;
            case enumX38bDockPhase.OFF:
                itsNavigator.GoFree();
                if (itsLifeTime < Time.time)
                {
                    // Moving to OUT before SelfDestroy keeps the destroy call to a single time;
                    // INIT and OUT match no case and do nothing.
                    itsDockPhase = enumX38bDockPhase.OUT;
                    GetComponent<LifeManager>().SelfDestroy(false);
                }
                break;
        }
    }

    public void Release(float theDelay)
    {
        itsLifeTime = Time.time + theDelay;
        GetComponent<DockingController>().DockOff();
    }

    private void DockingAction(bool theStatus)
    {
        if (!theStatus)
            itsDockPhase = enumX38bDockPhase.OFF;
    }

    public override int RefEnemyId()
    {
        return 38;
    }
}
