// = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =


public class EnemyD46Controller : EnemyController {
  // = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

  private static readonly EnemyNavigator.enumEnemyNavigateMode
       itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.NORMAL;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void StartControl() {
    // The armament is switched on once here, and this class never switches it off, so MainControl
    // handles only movement.
    itsArmSwitcher.SwitchArmament(true);
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void MainControl((float, float, float, float) theTargetInfo) {
    var (itsTargetDirection, itsDistance, itsTargetSpeed, _) = theTargetInfo;

    // Within 300 units the enemy steers toward the target in NORMAL mode. Otherwise it prowls, or
    // moves freely when itsProwlRange is negative.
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
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  public override int RefEnemyId() => 46;
}
