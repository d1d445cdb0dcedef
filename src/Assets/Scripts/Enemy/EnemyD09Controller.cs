// = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =


public class EnemyD09Controller : EnemyController {
  // = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

  private bool itsDeflectorFlag;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void MainControl((float, float, float, float) theTargetInfo) {
    float itsDistance = theTargetInfo.Item2;
    // Movement ignores the target. The enemy patrols with argument 1, or moves freely when
    // itsProwlRange is negative.
    if (0f <= itsProwlRange) {
      itsNavigator.PatrolAround(1);
    } else {
      itsNavigator.GoFree();
    }
    // The flag mirrors the armament state, so SwitchArmament runs only on a change. The gap
    // between 44.5 (on) and 45.5 (off) keeps a target hovering near 45 from toggling it on every
    // call.
    if (itsDeflectorFlag) {
      if (45.5f < itsDistance) {
        itsArmSwitcher.SwitchArmament(false);
        itsDeflectorFlag = false;
      }
    } else if (itsDistance < 44.5f) {
      itsArmSwitcher.SwitchArmament(true);
      itsDeflectorFlag = true;
    }
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  public override int RefEnemyId() => 9;
}
