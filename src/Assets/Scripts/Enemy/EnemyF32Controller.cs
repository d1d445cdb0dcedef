// = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =


public class EnemyF32Controller : EnemyController {
  // = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =
  
  private EnemyNavigator.enumEnemyNavigateMode itsAttackMode
                                             = EnemyNavigator.enumEnemyNavigateMode.SHOOTING2;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void MainControl((float, float, float, float) theTargetInfo) {
    var (itsTargetDirection, itsDistance, itsOpponentDirection, _) = theTargetInfo;
    if (itsDistance < 150f) {
      itsNavigator.MoveDirection(itsTargetDirection, itsDistance, itsOpponentDirection,
                                 itsAttackMode);
      if (itsDistance < 30f) {
        itsGunner.FireDirection(itsTargetDirection, itsDistance, itsOpponentDirection);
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
    itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.ESCAPE;
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  public override int RefEnemyId() => 32;
}
