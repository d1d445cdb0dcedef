// = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =


public class EnemyD41Controller : EnemyController {
  // = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

  private static readonly EnemyNavigator.enumEnemyNavigateMode
       itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.NORMAL;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  private bool itsJugglerFlag;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void MainControl((float, float, float, float) theTargetInfo) {
    var (itsTargetDirection, itsDistance, itsTargetSpeed, _) = theTargetInfo;

    // Engages only within 100 units. Beyond that it patrols with argument -1, or moves freely when
    // itsProwlRange is negative.
    if (itsDistance < 100f) {
      itsNavigator.MoveDirection(itsTargetDirection, itsDistance, itsTargetSpeed,
                                 itsAttackMode);
    } else {
      if (0f <= itsProwlRange) {
        itsNavigator.PatrolAround(-1);
      } else {
        itsNavigator.GoFree();
      }
    }
    // The armament turns on below 14.5 and off only above 26. Once on, it stays on while the
    // target moves anywhere between those values. This check also runs outside the 100-unit range,
    // and the flag keeps each switch to one call per crossing.
    if (itsJugglerFlag) {
      if (26f < itsDistance) {
        itsArmSwitcher.SwitchArmament(false);
        itsJugglerFlag = false;
      }
    } else if (itsDistance < 14.5f) {
      itsArmSwitcher.SwitchArmament(true);
      itsJugglerFlag = true;
    }
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  public override int RefEnemyId() => 41;
}
