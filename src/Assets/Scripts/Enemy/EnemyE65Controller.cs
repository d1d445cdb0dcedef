// = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =


public class EnemyE65Controller : EnemyController {
  // = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

  private static readonly EnemyNavigator.enumEnemyNavigateMode
       itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.FACE;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
  // LIGHTHOUSE[1] = 45m

  protected override void MainControl((float, float, float, float) theTargetInfo) {
    var (itsTargetDirection, itsDistance, itsTargetSpeed, 
         itsCameraDistance) = theTargetInfo;
    
    // Within 30 units it faces and fires while the direction is below 90, which includes every
    // negative value; otherwise it turns left. Beyond 30 it turns left while the fourth tuple item
    // is under 45, and idles otherwise.
    if (itsDistance < 30f) {
      if (itsTargetDirection < 90f) {
        itsNavigator.MoveDirection(itsTargetDirection, itsDistance, itsTargetSpeed,
                                   itsAttackMode);
        itsGunner.FireDirection(itsTargetDirection, itsDistance, itsTargetSpeed);
      } else {
        itsNavigator.TurnLeft();
      }
    } else {
      if (itsCameraDistance < 45f) {
        itsNavigator.TurnLeft();
      } else {
        itsNavigator.GoIdle();
      }
    }
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  public override int RefEnemyId() => 65;
}
