// = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

using UnityEngine;
using System;

public class EnemyD89Controller : EnemyController {
  // = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

  private enum enumAttackPhase {
    INIT,
    ATTACK,
    ESCAPE,
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  private enumAttackPhase itsAttackPhase;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  private EnemyNavigator.enumEnemyNavigateMode itsAttackMode
                                             = EnemyNavigator.enumEnemyNavigateMode.NORMAL;
  /// <summary>
  /// Distance at the last improvement; an ATTACK that stops closing in eventually turns into an
  /// escape.
  /// </summary>
  private float itsLastDistance  = 300f;
  /// <summary>
  /// Deadline for the current phase; its meaning depends on whether the phase is ATTACK or ESCAPE.
  /// </summary>
  private float itsPhaseLimit    = float.PositiveInfinity;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void StartControl() {
    // The enemy starts attacking with its armament on and never switches it off in this class.
    itsAttackPhase = enumAttackPhase.ATTACK;
    itsArmSwitcher.SwitchArmament(true);
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void MainControl((float, float, float, float) theTargetInfo) {
    var (itsTargetDirection, itsDistance, itsTargetSpeed, _) = theTargetInfo;

    // Out of range, the phase and timers are kept rather than reset, so an ESCAPE in progress
    // resumes if the target returns.
    if (itsDistance < 300f) {
      if (itsAttackPhase == enumAttackPhase.ATTACK) {
        // Beyond 35 units the deadline is pushed 1 s ahead on every call, so a give-up timer only
        // runs while the target is close.
        if (35f < itsDistance) {
          itsLastDistance = itsDistance;
          itsPhaseLimit  = Time.time + 1f;
        } else {
          // Each time the distance shrinks, the deadline resets to 5 to 10 s. If the distance
          // stops shrinking until then, the enemy escapes for 1.5 to 2.5 s.
          if (itsDistance < itsLastDistance) {
            itsLastDistance = itsDistance;
            itsPhaseLimit  = Time.time + UnityEngine.Random.Range(5f, 10f);
          } else {
            if (itsPhaseLimit < Time.time) {
              itsAttackMode  = EnemyNavigator.enumEnemyNavigateMode.ESCAPE;
              itsAttackPhase = enumAttackPhase.ESCAPE;
              itsPhaseLimit  = Time.time + UnityEngine.Random.Range(1.5f, 2.5f);
            }
          }
        }
      } else {
        // ESCAPE ends at its deadline and restarts ATTACK, with the current distance as baseline
        // and a 5 s deadline.
        if (itsPhaseLimit < Time.time) {
          itsAttackMode   = EnemyNavigator.enumEnemyNavigateMode.NORMAL;
          itsAttackPhase  = enumAttackPhase.ATTACK;
          itsLastDistance = itsDistance;
          itsPhaseLimit   = Time.time + 5f;
        }
      }
      itsNavigator.MoveDirection(itsTargetDirection, itsDistance, itsTargetSpeed,
                                 itsAttackMode);
    } else {
      if (0f <= itsProwlRange) {
        itsNavigator.ProwlAround();
      } else {
        itsNavigator.GoFree();
      }
    }
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  private void ImpactOccurred() {
    // An impact during ATTACK starts a shorter escape of 1.2 to 1.7 s. During ESCAPE it is
    // ignored, so hits do not extend the escape.
    if (itsAttackPhase == enumAttackPhase.ATTACK) {
      itsAttackMode  = EnemyNavigator.enumEnemyNavigateMode.ESCAPE;
      itsAttackPhase = enumAttackPhase.ESCAPE;
      itsPhaseLimit  = Time.time + UnityEngine.Random.Range(1.2f, 1.7f);
    }
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  public override int RefEnemyId() => 89;
}
