// = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

using UnityEngine;

/// <summary>
/// Enemy that idles until the target comes near, turns to face it, charges, and periodically breaks
/// off by turning away.
/// </summary>
public class EnemyD60Controller : EnemyController {
  // = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

  private enum enumAttackPhase {
    INIT,
    STANDBY,
    FACE,
    ATTACK,
    LEFT,
    RIGHT,
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  private enumAttackPhase itsAttackPhase;
  /// <summary>
  /// Mirrors the attractor armament state so that each switch happens once per crossing.
  /// </summary>
  private bool            itsAttractorFlag;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  private float itsPhaseLimit = float.PositiveInfinity;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void StartControl() {
    itsAttackPhase = enumAttackPhase.STANDBY;
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void MainControl((float, float, float, float) theTargetInfo) {
    var (itsTargetDirection, itsDistance, itsTargetSpeed, _) = theTargetInfo;

    switch (itsAttackPhase) {
      // Idles until the target is within 100 units.
      case enumAttackPhase.STANDBY:
        itsNavigator.GoIdle();
        if (itsDistance < 100f) {
          itsAttackPhase = enumAttackPhase.FACE;
        }
        break;
      case enumAttackPhase.FACE:
        itsNavigator.MoveDirection(itsTargetDirection, itsDistance, itsTargetSpeed,
                                   EnemyNavigator.enumEnemyNavigateMode.FACE);
        // Gives up facing only beyond 150, which leaves a gap with the 100 entry threshold. It
        // charges once the target is within 25 units and the absolute direction is below 30.
        if (150f < itsDistance) {
          itsAttackPhase = enumAttackPhase.STANDBY;
        } else {
          if (itsDistance < 25f && Mathf.Abs(itsTargetDirection) < 30f) {
            itsAttackPhase = enumAttackPhase.ATTACK;
            // Each charge lasts at least 5 s before a break-off can happen.
            itsPhaseLimit  = Time.time + 5f;
          }
        }
        break;
      case enumAttackPhase.ATTACK:
        itsNavigator.MoveDirection(itsTargetDirection, itsDistance, itsTargetSpeed,
                                   EnemyNavigator.enumEnemyNavigateMode.NORMAL);
        if (300f < itsDistance) {
          itsAttackPhase = enumAttackPhase.STANDBY;
        } else {
          // After 5 s, and within 40 units, it turns away. A positive direction picks LEFT; zero
          // or negative picks RIGHT. For example, direction 10 gives LEFT.
          if (itsDistance < 40f && itsPhaseLimit < Time.time) {
            itsAttackPhase = 0f < itsTargetDirection
                           ? enumAttackPhase.LEFT : enumAttackPhase.RIGHT;
          }
        }
        break;
      case enumAttackPhase.LEFT:
        itsNavigator.TurnLeft();
        if (300f < itsDistance) {
          itsAttackPhase = enumAttackPhase.STANDBY;
        } else {
          // The turn continues until the absolute direction is below 30 again, which starts a new
          // 5 s charge. Beyond 300 units it returns to STANDBY.
          if (Mathf.Abs(itsTargetDirection) < 30f) {
            itsAttackPhase = enumAttackPhase.ATTACK;
            itsPhaseLimit  = Time.time + 5f;
          }
        }
        break;
      case enumAttackPhase.RIGHT:
        itsNavigator.TurnRight();
        if (300f < itsDistance) {
          itsAttackPhase = enumAttackPhase.STANDBY;
        } else {
          if (Mathf.Abs(itsTargetDirection) < 30f) {
            itsAttackPhase = enumAttackPhase.ATTACK;
            itsPhaseLimit  = Time.time + 5f;
          }
        }
        break;
    }

    // Runs in every phase, including STANDBY. The attractor turns on below 29.5 and off above
    // 30.5, and the gap stops a target near 30 from toggling it.
    if (itsAttractorFlag) {
      if (30.5 < itsDistance) {
        itsArmSwitcher.SwitchArmament(false);
        itsAttractorFlag = false;
      }
    } else if (itsDistance < 29.5) {
      itsArmSwitcher.SwitchArmament(true);
      itsAttractorFlag = true;
    }
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  public override int RefEnemyId() => 60;
}
