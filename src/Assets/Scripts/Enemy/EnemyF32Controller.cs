// = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =


public class EnemyF32Controller : EnemyController {
  // = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =
  
  private EnemyNavigator.enumEnemyNavigateMode itsAttackMode
                                             = EnemyNavigator.enumEnemyNavigateMode.SHOOTING2;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void MainControl((float, float, float, float) theTargetInfo) {
    var (itsTargetDirection, itsDistance, itsTargetSpeed, _) = theTargetInfo;
    // Engages within 150 units and fires only below 30. Outside range it patrols with argument -1,
    // or moves freely.
    if (itsDistance < 150f) {
      itsNavigator.MoveDirection(itsTargetDirection, itsDistance, itsTargetSpeed,
                                 itsAttackMode);
      if (itsDistance < 30f) {
        itsGunner.FireDirection(itsTargetDirection, itsDistance, itsTargetSpeed);
      }
    } else {
      if (0f <= itsProwlRange) {
        itsNavigator.PatrolAround(-1);
      } else {
        itsNavigator.GoFree();
      }
    }
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  private void LifeCritical() {
    // Switches to ESCAPE for good, since nothing in this class sets SHOOTING2 again. It keeps
    // firing whenever the target is under 30.
    itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.ESCAPE;
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  public override int RefEnemyId() => 32;
}
