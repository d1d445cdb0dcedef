// = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

using UnityEngine;
using System.Collections;

/// <summary>
/// Enemy that hunts the nearest wreck with its wreck catcher active. With no wreck to chase, it
/// keeps its distance from the target or prowls.
/// </summary>
public class EnemyE94Controller : EnemyController {
  // = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

  private GameObject itsTargetWreck;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  private readonly EnemyNavigator.enumEnemyNavigateMode
       itsAttackModeNormal   = EnemyNavigator.enumEnemyNavigateMode.NORMAL;

  private readonly EnemyNavigator.enumEnemyNavigateMode
       itsAttackModeFree     = EnemyNavigator.enumEnemyNavigateMode.FREE;

  private readonly EnemyNavigator.enumEnemyNavigateMode
       itsAttackModeFace     = EnemyNavigator.enumEnemyNavigateMode.FACE;

  private readonly EnemyNavigator.enumEnemyNavigateMode
       itsAttackModeDistance = EnemyNavigator.enumEnemyNavigateMode.DISTANCE;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void StartControl() {
    // Turns on the armament and the WreckCatcher on this object, then starts the repeating wreck
    // search.
    itsArmSwitcher.SwitchArmament(true);
    var itsAbsorber = GetComponent<WreckCatcher>();
    itsAbsorber.SetActive(true);
    StartCoroutine(SearchSequence());
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  private IEnumerator SearchSequence() {
    // The first search waits 3 s; after that it repeats every 1 s for the object's lifetime.
    yield return new WaitForSeconds(3f);

    while (true) {
      // Searches only when there is no current target, so a nearer wreck that appears later does
      // not replace it.
      if (itsTargetWreck == null) {
        var itsWreckList = GameObject.FindGameObjectsWithTag("WreckBody");
        if (itsWreckList != null && 0 < itsWreckList.Length) {
          Vector2 itsMyPosition = itsTransform.position;
          // Only wrecks closer than 300 in the x-y plane qualify. If none do, the target stays
          // null.
          var     itsMinDistance = 300f;
          foreach (var itsWreck in itsWreckList) {
            var itsWreckDistance
              = Vector2.Distance(itsMyPosition, itsWreck.transform.position);
            if (itsWreckDistance < itsMinDistance) {
              itsTargetWreck = itsWreck;
              itsMinDistance = itsWreckDistance;
            }
          }
        }
      }

      yield return new WaitForSeconds(1f);
    }
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void MainControl((float, float, float, float) theTargetInfo) {
    var (itsTargetDirection, itsDistance, itsTargetSpeed, _) = theTargetInfo;

    if (itsTargetWreck != null) {
      // The position is taken into local space. The unsigned angle from local up is given the sign
      // of x; for example, local (1,1) gives 45 and (-1,1) gives -45.
      Vector2 itsWreckPosition
        = itsTransform.InverseTransformPoint(itsTargetWreck.transform.position);
      var itsWreckDirection = Vector2.Angle(itsWreckPosition, Vector2.up)
                            * Mathf.Sign(itsWreckPosition.x);
      var itsWreckDistance  = itsWreckPosition.magnitude;
      // Beyond 5 units it approaches in NORMAL mode with target speed 0. Within 5 it uses FREE
      // when the absolute direction is below 15, and otherwise FACE to turn toward the wreck.
      if (5f < itsWreckDistance) {
        itsNavigator.MoveDirection(itsWreckDirection, itsWreckDistance, 0f,
                                   itsAttackModeNormal);
      } else {
        if (Mathf.Abs(itsWreckDirection) < 15f) {
          itsNavigator.MoveDirection(itsWreckDirection, itsWreckDistance, 0f,
                                     itsAttackModeFree);
        } else {
          itsNavigator.MoveDirection(itsWreckDirection, itsWreckDistance, 0f,
                                     itsAttackModeFace);
        }
      }
    }
    else {
      if (itsDistance < 300f) {
        // With a prowl error below 2 it holds DISTANCE mode against the target. Otherwise it
        // prowls back, or holds distance anyway when itsProwlRange is negative.
        if (itsNavigator.GetProwlError() < 2f) {
          itsNavigator.MoveDirection(itsTargetDirection, itsDistance, itsTargetSpeed,
                                     itsAttackModeDistance);
        } else {
          if (0f <= itsProwlRange) {
            itsNavigator.ProwlAround();
          } else {
            itsNavigator.MoveDirection(itsTargetDirection, itsDistance, itsTargetSpeed,
                                       itsAttackModeDistance);
          }
        }
      } else {
        // Beyond 300 units it prowls, or moves freely when itsProwlRange is negative.
        if (0f <= itsProwlRange) {
          itsNavigator.ProwlAround();
        } else {
          itsNavigator.GoFree();
        }
      }
    }
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  public override int RefEnemyId() => 94;
}
