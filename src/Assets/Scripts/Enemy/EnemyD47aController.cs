// = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

using UnityEngine;

/// <summary>
/// Main body of a composite enemy with five petal children. Losing any petal makes the body destroy
/// itself.
/// </summary>
public class EnemyD47aController : EnemyController {
  // = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

  private readonly EnemyNavigator.enumEnemyNavigateMode
       itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.NORMAL;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  private bool itsPetalLostFlag;
  /// <summary>
  /// Guards PetalLost so that only the first petal loss sets itsPetalLostFlag.
  /// </summary>
  private bool itsBreakFlag;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void StartControl() {
    // Expects a child named "D47a" and petals named EnemyD47b1 to EnemyD47b5, each with a "D47b"
    // child that holds a Collider. Transform.Find returns null for a missing name, and the chained
    // call would then throw.
    var itsMainBody = itsTransform.Find("D47a").GetComponent<Collider>();
    var itsPetals   = new Collider[5];
    for (var i=0; i<5; i++) {
      // ToString("D1") gives the bare digit, so i = 0 yields "EnemyD47b1".
      var itsPetal = itsTransform.Find("EnemyD47b" + ((i+1).ToString("D1")));
      itsPetal.GetComponent<EnemyD47bController>().SetDelegate(PetalLost);
      itsPetals[i] = itsPetal.Find("D47b").GetComponent<Collider>();
    }
    // Collisions are ignored between each petal and the body, and between neighbouring petals in a
    // ring; (i+1)%5 wraps petal 5 back to petal 1. Non-adjacent pairs, such as petals 1 and 3,
    // still collide.
    for (var i=0; i<5; i++) {
      Physics.IgnoreCollision(itsPetals[i], itsMainBody);
      Physics.IgnoreCollision(itsPetals[i], itsPetals[(i+1)%5]);
    }
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void MainControl((float, float, float, float) theTargetInfo) {
    var (itsTargetDirection, itsDistance, itsTargetSpeed, _) = theTargetInfo;

    if (itsDistance < 250f) {
      itsNavigator.MoveDirection(itsTargetDirection, itsDistance, itsTargetSpeed,
                                 itsAttackMode);
    } else {
      if (0f <= itsProwlRange) {
        itsNavigator.ProwlAround();
      } else {
        itsNavigator.GoFree();
      }
    }
    // The callback only sets a flag. Destruction happens on the next MainControl call, through the
    // LifeManager on this object.
    if (itsPetalLostFlag) {
      var itsLifeSource = GetComponent<LifeManager>();
      itsLifeSource.SelfDestroy(true);
    }
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  private void PetalLost () {
    // Later petal losses are ignored, so a second signal does nothing.
    if (!itsBreakFlag) {
      itsBreakFlag      = true;
      itsPetalLostFlag = true;
    }
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  public override int RefEnemyId() => 47;
}
