/*
 * Controls a door gun. It rotates left while the target is within 50 units and idles otherwise,
 * and runs a firing cycle through SLEEP, WAKEUP, FIRE, HOLD, REST and WAIT. From SLEEP it opens
 * the door only for a slow target between 10 and 25 units, nearly dead ahead, once the hold time
 * has passed. The door callbacks move WAKEUP to FIRE and REST to WAIT. Withdraw stops new cycles,
 * spawns a warp effect, and destroys the object when the warp peaks.
 */
using UnityEngine;

/// <summary>雜魚のコントローラの追記</summary>
public class EnemyX02Controller : EnemyController
{
    private enum enumX02GunPhase
    {
        INIT,
        SLEEP,
        WAKEUP,
        FIRE,
        HOLD,
        REST,
        WAIT
    }

    [SerializeField]
    private GameObject itsGoawayEffectPrefab;
    private X02DoorMotor itsDoorMotor;
    private float itsHoldTime;
    /// <summary>
    /// WAKEUP and REST are waiting states: MainControl leaves them alone until a door callback
    /// changes the phase.
    /// </summary>
    private enumX02GunPhase itsGunPhase;
    private bool itsGoawayFlag;

    /// <summary>敵固有のセットアップ処理</summary>
    protected override void SetupEnemy()
    {
        itsDoorMotor = GetComponent<X02DoorMotor>();
        // The cycle must be in SLEEP before the first MainControl call, since INIT matches no
        // case.
        itsGunPhase = enumX02GunPhase.SLEEP;
    }

    /// <summary>敵メインモーション(AI・アクション含む)</summary>
    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        float itsRelativeHeading = theTargetInfo.itsRelativeHeading;
        float itsDistanceToTarget = theTargetInfo.itsDistanceToTarget;
        float itsTargetSpeed = theTargetInfo.itsTargetSpeed;

        if (itsDistanceToTarget < 50f)
        {

            itsNavigator.TurnLeft();
        }
        else
        {

            itsNavigator.GoIdle();
        }

        switch (itsGunPhase)
        {
            case enumX02GunPhase.SLEEP:
                // Example: a target at 18 units, heading 4 degrees, speed 12 opens the door; at 9
                // units, 12 degrees, or speed 25 it stays shut.
                if ((itsGoawayFlag == false) && (itsHoldTime < Time.time) && (itsDistanceToTarget < 25f) && (10f < itsDistanceToTarget) && (Mathf.Abs(itsRelativeHeading) < 10f) && (itsTargetSpeed < 20f))
                {

                    itsDoorMotor.OpenDoor(() => {
                        itsGunPhase = enumX02GunPhase.FIRE;
                    });
                    // WAKEUP stops the SLEEP test from asking the door to open again while it is
                    // opening.
                    itsGunPhase = enumX02GunPhase.WAKEUP;
                }
                break;
            case enumX02GunPhase.FIRE:

                itsGunner.FireDirection(itsRelativeHeading, itsDistanceToTarget, itsTargetSpeed);
                // One FireDirection per cycle, after which the door stays open for 0.5 seconds.
                itsGunPhase = enumX02GunPhase.HOLD;
                itsHoldTime = Time.time + 0.5f;
                break;
            case enumX02GunPhase.HOLD:
                if (itsHoldTime <= Time.time)
                {

                    itsDoorMotor.CloseDoor(() => {
                        itsGunPhase = enumX02GunPhase.WAIT;
                    });
                    itsGunPhase = enumX02GunPhase.REST;
                }
                break;
            case enumX02GunPhase.WAIT:
                // itsHoldTime still holds the HOLD deadline, which has passed, so WAIT goes to
                // SLEEP on its next call and sets a fresh 0.5 second cooldown.
                if (itsHoldTime <= Time.time)
                {
                    itsGunPhase = enumX02GunPhase.SLEEP;
                    itsHoldTime = Time.time + 0.5f;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>別パートからのコール</summary>
    public void Withdraw()
    {
        // The flag limits the spawn to one effect and also blocks new firing from SLEEP.
        if (itsGoawayFlag == false)
        {
            itsGoawayFlag = true;
            GameObject itsGoawayEffect = Instantiate(itsGoawayEffectPrefab, transform.position, Quaternion.identity);
            itsGoawayEffect.GetComponent<WandererWarpAction>().StartWarp(WarpPeak);
        }
    }

    /// <summary>ウォーピングから別パートへのコール</summary>
    private void WarpPeak()
    {
        // Passed to StartWarp in Withdraw; removes this enemy's whole object.
        Destroy(gameObject);
    }

    /// <returns>敵固有のID</returns>
    public override int RefEnemyId()
    {
        return 2;
    }
}
