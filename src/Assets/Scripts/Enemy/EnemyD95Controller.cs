// = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =


public class EnemyD95Controller : EnemyController {
  // = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

  private static readonly EnemyNavigator.enumEnemyNavigateMode
       itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.NORMAL;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  private bool itsBirdlimeFlag;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void MainControl((float, float, float, float) theTargetInfo) {
    var (itsTargetDirection, itsDistance, itsTargetSpeed, _) = theTargetInfo;

    // Within 300 units it steers in NORMAL mode. Otherwise it prowls, or moves freely when
    // itsProwlRange is negative.
    if (itsDistance < 300f) {
      itsNavigator.MoveDirection(itsTargetDirection, itsDistance, itsTargetSpeed,
                                 itsAttackMode);
    } else {
      if (0f <= itsProwlRange) {
        itsNavigator.ProwlAround();
      } else {
        itsNavigator.GoFree();
      }
    }
    // The birdlime turns on below 9.5 and off above 10.5. The flag limits switching to one call
    // per crossing, and the gap stops a target near 10 from toggling it each call.
    if (itsBirdlimeFlag) {
      if (10.5f < itsDistance) {
        itsArmSwitcher.SwitchArmament(false);
        itsBirdlimeFlag = false;
      }
    } else {
      if (itsDistance < 9.5f) {
        itsArmSwitcher.SwitchArmament(true);
        itsBirdlimeFlag = true;
      }
    }
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  public override int RefEnemyId() => 95;
}
