// = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =


public class EnemyF33Controller : EnemyController {
  // = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =
  
  private EnemyNavigator.enumEnemyNavigateMode itsAttackMode
                                             = EnemyNavigator.enumEnemyNavigateMode.SHOOTING1;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void MainControl((float, float, float, float) theTargetInfo) {
    var (itsTargetDirection, itsDistance, itsTargetSpeed, _) = theTargetInfo;
    // Within 300 units it steers in the current mode and fires below 28. Otherwise it prowls, or
    // moves freely.
    if (itsDistance < 300f) {
      itsNavigator.MoveDirection(itsTargetDirection, itsDistance, itsTargetSpeed,
                                 itsAttackMode);
      if (itsDistance < 28f) {
        itsGunner.FireDirection(itsTargetDirection, itsDistance, itsTargetSpeed);
      }
    } else {
      if (0f <= itsProwlRange) {
        itsNavigator.ProwlAround();
      } else {
        itsNavigator.GoFree();
      }
    }
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  private void LifeCritical() {
    // Leaves SHOOTING1 for NORMAL for good. Firing below 28 is unaffected.
    itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.NORMAL;
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  public override int RefEnemyId() => 33;
}
