// = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =


public class EnemyD85Controller : EnemyController {
  // = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

  protected override void StartControl() {
    itsArmSwitcher.SwitchArmament(true);
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
  // LIGHTHOUSE[1] = 50m

  protected override void MainControl((float, float, float, float) theTargetInfo) {
    // Only the fourth tuple item is used: the enemy turns left while it is under 50 and idles
    // otherwise. The armament stays as StartControl set it.
    float itsCameraDistance = theTargetInfo.Item4;
    if (itsCameraDistance < 50f) {
      itsNavigator.TurnLeft();
    } else {
      itsNavigator.GoIdle();
    }
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  public override int RefEnemyId() => 85;
}
