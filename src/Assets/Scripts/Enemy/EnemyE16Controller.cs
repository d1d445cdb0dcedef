// = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =


public class EnemyE16Controller : EnemyController {
  // = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

  private bool itsArmActiveFlag;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
  // LIGHTHOUSE[1] = 60m

  protected override void MainControl((float, float, float, float) theTargetInfo) {
    // The enemy turns and arms while the fourth tuple item is below 60, and idles unarmed
    // otherwise. The flag makes each switch happen once per crossing; there is no gap, so a value
    // hovering at 60 can toggle on successive calls.
    float itsCameraDistance = theTargetInfo.Item4;
    if (itsCameraDistance < 60f) {
      itsNavigator.TurnLeft();
      if (!itsArmActiveFlag) {
        itsArmActiveFlag = true;
        itsArmSwitcher.SwitchArmament(true);
      }
    } else {
      itsNavigator.GoIdle();
      if (itsArmActiveFlag) {
        itsArmActiveFlag = false;
        itsArmSwitcher.SwitchArmament(false);
      }
    }
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  public override int RefEnemyId() => 16;
}
