// = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =


public class EnemyD88Controller : EnemyController {
  // = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

  private static readonly EnemyNavigator.enumEnemyNavigateMode
       itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.NORMAL;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  private bool itsShakerFlag;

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
    // The shaker turns on below 14.5 and off above 15.5. The flag keeps calls to one per crossing,
    // and the gap stops a target near 15 from toggling it each call.
    if (itsShakerFlag) {
      if (15.5f < itsDistance) {
        itsArmSwitcher.SwitchArmament(false);
        itsShakerFlag = false;
      }
    } else if (itsDistance < 14.5f) {
      itsArmSwitcher.SwitchArmament(true);
      itsShakerFlag = true;
    }
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  public override int RefEnemyId() => 88;
}
