// = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =


public class EnemyB84Controller : EnemyController {
  // = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

  private static readonly EnemyNavigator.enumEnemyNavigateMode
       itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.SHOOTING2;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void MainControl((float, float, float, float) theTargetInfo) {
    var (itsTargetDirection, itsDistance, itsTargetSpeed, _) = theTargetInfo;
    // Within 300 units the craft always steers in SHOOTING2 mode, whether or not it fires.
    if (itsDistance < 300f) {
      itsNavigator.MoveDirection(itsTargetDirection, itsDistance, itsTargetSpeed,
                                 itsAttackMode);
      // Fires only in the open band between 12 and 30 units. At exactly 12 or 30 it keeps steering
      // but holds fire.
      if (itsDistance < 30f && 12f < itsDistance) {
        itsGunner.FireDirection(itsTargetDirection, itsDistance, itsTargetSpeed);
      }
    } else {
      // Outside range it prowls, or moves freely when itsProwlRange is negative.
      if (0f <= itsProwlRange) {
        itsNavigator.ProwlAround();
      } else {
        itsNavigator.GoFree();
      }
    }
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  public override int RefEnemyId() => 84;
}
