// = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

using UnityEngine;

/// <summary>
/// Runs one enemy through a repeating attack cycle while the target is within 300 units, and steers
/// it with a navigate mode that changes per phase. Beyond that range it resets the cycle and
/// prowls, or moves freely.
/// </summary>
public class EnemyB77Controller : EnemyController {
  // = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

  private enum enumB77AttackPhase {
    INIT,
    APPLOACH,
    CLOSE,
    FIRE,
    EVACUATE,
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  private enumB77AttackPhase itsAttackPhase;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  private EnemyNavigator.enumEnemyNavigateMode itsAttackMode
                                             = EnemyNavigator.enumEnemyNavigateMode.FLYBY;
  /// <summary>
  /// Distance from the previous CLOSE call, used to detect the target pulling away. It is reset to
  /// 300 when the target leaves range.
  /// </summary>
  private float itsLastDistance  = 300f;
  /// <summary>
  /// Time.time deadline for the current phase. Infinity means the phase has no deadline, as in
  /// APPLOACH.
  /// </summary>
  private float itsPhaseLimit    = float.PositiveInfinity;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void StartControl() {
    itsAttackPhase = enumB77AttackPhase.APPLOACH;
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void MainControl((float, float, float, float) theTargetInfo) {
    // The tuple carries the target direction, distance and speed; the fourth item is not used
    // here.
    var (itsTargetDirection, itsDistance, itsTargetSpeed, _) = theTargetInfo;

    if (itsDistance < 300f) {
      switch (itsAttackPhase) {
        case enumB77AttackPhase.APPLOACH:
          if (itsDistance < 20f) {
            itsAttackPhase = enumB77AttackPhase.CLOSE;
            itsPhaseLimit  = Time.time + 10f;
          }
          break;
        case enumB77AttackPhase.CLOSE:
          // The target counts as receding when its distance grew by more than 20 units per second
          // of frame time. For example, with deltaTime 0.02, a last distance of 15 and a current
          // distance of 15.5, 15 < 15.1 holds. Receding, or coming closer than 17, starts FIRE
          // after 0.1 s; the 10 s CLOSE timeout starts it after 0.5 s.
          if (itsLastDistance < itsDistance - 20f * Time.deltaTime || itsDistance < 17f) {
            itsAttackMode  = EnemyNavigator.enumEnemyNavigateMode.ESCAPE;
            itsAttackPhase = enumB77AttackPhase.FIRE;
            itsPhaseLimit  = Time.time + 0.1f;
          } else if (itsPhaseLimit < Time.time) {
            itsAttackMode  = EnemyNavigator.enumEnemyNavigateMode.ESCAPE;
            itsAttackPhase = enumB77AttackPhase.FIRE;
            itsPhaseLimit  = Time.time + 0.5f;
          } else {
            // Updated only when neither trigger fires, so the comparison always uses the previous
            // CLOSE call's distance.
            itsLastDistance = itsDistance;
          }
          break;
        case enumB77AttackPhase.FIRE:
          if (itsPhaseLimit < Time.time) {
            // The armament switches on as FIRE ends, and the craft then holds DISTANCE mode for 10
            // s.
            itsArmSwitcher.SwitchArmament(true);
            itsAttackMode  = EnemyNavigator.enumEnemyNavigateMode.DISTANCE;
            itsAttackPhase = enumB77AttackPhase.EVACUATE;
            itsPhaseLimit  = Time.time + 10f;
          }
          break;
        case enumB77AttackPhase.EVACUATE:
          if (itsPhaseLimit < Time.time) {
            itsAttackMode  = EnemyNavigator.enumEnemyNavigateMode.FLYBY;
            itsAttackPhase = enumB77AttackPhase.APPLOACH;
            // Seeding the last distance here keeps a stale value from a previous cycle out of the
            // next CLOSE comparison.
            itsLastDistance = itsDistance;
            itsPhaseLimit  = float.PositiveInfinity;
          }
          break;
      }
      // Navigation runs after the phase update, so a mode change takes effect in the same call.
      itsNavigator.MoveDirection(itsTargetDirection, itsDistance, itsTargetSpeed,
                                 itsAttackMode);
    } else {
      // Any phase after APPLOACH in enum order (CLOSE, FIRE or EVACUATE) is abandoned when the
      // target leaves range, so the next engagement starts from a fresh approach.
      if (enumB77AttackPhase.APPLOACH < itsAttackPhase) {
        itsAttackMode  = EnemyNavigator.enumEnemyNavigateMode.FLYBY;
        itsAttackPhase = enumB77AttackPhase.APPLOACH;
        itsLastDistance = 300f;
        itsPhaseLimit  = float.PositiveInfinity;
      }
      // A negative itsProwlRange selects GoFree instead of ProwlAround.
      if (0f <= itsProwlRange) {
        itsNavigator.ProwlAround();
      } else {
        itsNavigator.GoFree();
      }
    }
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  public override int RefEnemyId() => 77;
}
