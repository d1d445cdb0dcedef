// = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

using UnityEngine;
using System;

/// <summary>
/// Petal enemy that stays docked until DockingAction(false) releases it. It then chases the target,
/// and it signals its parent when LifeEnding runs.
/// </summary>
public class EnemyD47bController : EnemyController {
  // = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

  private enum enumDockPhase {
    /// <summary>
    /// StartControl sets DOCK. MainControl has no case for DOCK or INIT, so a docked petal issues
    /// no navigation commands.
    /// </summary>
    INIT,
    DOCK,
    RELEASE,
    FREE,
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  private readonly EnemyNavigator.enumEnemyNavigateMode
       itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.NORMAL;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  private enumDockPhase itsDockPhase;
  /// <summary>
  /// Time.time at which RELEASE ends by itself, 0.9 to 1.1 s after release.
  /// </summary>
  private float         itsWaitTime;
  /// <summary>
  /// Callback installed by the parent body through SetDelegate; it may be null.
  /// </summary>
  private Action        itsPetalLostSignal;
  /// <summary>
  /// Mirrors the armament state so that each switch happens once per crossing.
  /// </summary>
  private bool          itsWhiskerbeamFlag;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void StartControl() {
    itsDockPhase = enumDockPhase.DOCK;
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void MainControl((float, float, float, float) theTargetInfo) {
    var (itsTargetDirection, itsDistance, itsTargetSpeed, _) = theTargetInfo;

    switch (itsDockPhase) {
      case enumDockPhase.RELEASE:
        itsNavigator.GoFree();
        // RELEASE ends early once the absolute target direction is below 75; otherwise it ends
        // when the wait time passes. Meanwhile the petal moves freely.
        if (Mathf.Abs(itsTargetDirection) < 75f) {
          itsDockPhase = enumDockPhase.FREE;
        } else {
          if (itsWaitTime < Time.time) {
            itsDockPhase = enumDockPhase.FREE;
          }
        }
        break;
      case enumDockPhase.FREE:
        itsNavigator.MoveDirection(itsTargetDirection, itsDistance, itsTargetSpeed,
                                   itsAttackMode);
        // The armament is on below 7 units and off at 7 or more. There is no gap, so a target
        // hovering at about 7 can toggle it on successive calls.
        if (itsDistance < 7f) {
          if (!itsWhiskerbeamFlag) {
            itsArmSwitcher.SwitchArmament(true);
            itsWhiskerbeamFlag = true;
          }
        } else {
          if (itsWhiskerbeamFlag) {
            itsArmSwitcher.SwitchArmament(false);
            itsWhiskerbeamFlag = false;
          }
        }
        break;
    }
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  private void DockingAction(bool theStatus) {
    // Only a false status acts. Calling it again while FREE sends the petal back to RELEASE with a
    // new wait.
    if (!theStatus) {
      itsDockPhase = enumDockPhase.RELEASE;
      // UnityEngine.Random is written in full because System is also imported and Random alone
      // would be ambiguous.
      itsWaitTime  = Time.time + UnityEngine.Random.Range(0.9f, 1.1f);
    }
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  private void LifeEnding() {
    // The null check covers a petal whose SetDelegate was never called.
    if (itsPetalLostSignal != null) {
      itsPetalLostSignal();
    }
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  public void SetDelegate (Action thePetalLostSignal) {
    itsPetalLostSignal = thePetalLostSignal;
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  public override int RefEnemyId() => 47;
}
