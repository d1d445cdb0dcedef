// = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

using UnityEngine;

public class EnemyE63Controller : EnemyController {
  // = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

  private float itsHoldTime        = float.PositiveInfinity;
  private bool  itsShieldActiveFlag;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void StartControl() {
    itsHoldTime = Time.time + 5f;
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
  // LIGHTHOUSE[1] = 45m

  protected override void MainControl((float, float, float, float) theTargetInfo) {
    float itsCameraDistance = theTargetInfo.Item4;
    
    if (itsCameraDistance < 45f) {
      itsNavigator.TurnLeft();
    } else {
      itsNavigator.GoIdle();
    }

    // Cycle: after the hold, the shield is switched on and checked every 1 s through
    // GetArmamentStatus. Once the check reports it off, the enemy waits 5 s before switching it on
    // again. For example, if it starts at 0 and the shield is on at 5 and found off at 8, it
    // switches on again at 13.
    if (itsHoldTime < Time.time) {
      if (itsShieldActiveFlag) {
        if (itsArmSwitcher.GetArmamentStatus()) {
          itsHoldTime = Time.time + 1f;
        } else {
          itsShieldActiveFlag = false;
          itsHoldTime  = Time.time + 5f;
        }
      } else {
        itsArmSwitcher.SwitchArmament(true);
        itsShieldActiveFlag = true;
        itsHoldTime  = Time.time + 1f;
      }
    }
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  public override int RefEnemyId() => 63;
}
