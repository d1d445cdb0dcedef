// = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =


public class EnemyD53Controller : EnemyController {
  // = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

  private static readonly EnemyNavigator.enumEnemyNavigateMode
       itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.NORMAL;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  private enum enumD53FlapPhase {
    INIT,
    CLOSE,
    OPENING,
    OPEN,
    CLOSING,
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  private D53FlapMotor  itsFlapMotor;
  /// <summary>
  /// SetupEnemy sets CLOSE. OPENING and CLOSING are transit states that end only through the motor
  /// callbacks.
  /// </summary>
  private enumD53FlapPhase itsFlapPhase;

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void SetupEnemy() {
    // The flap motor is expected on the same GameObject.
    itsFlapMotor = GetComponent<D53FlapMotor>();
    itsFlapPhase = enumD53FlapPhase.CLOSE;
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void StartControl() {
    // The armament is switched on once at start and not changed afterward.
    itsArmSwitcher.SwitchArmament(true);
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  protected override void MainControl((float, float, float, float) theTargetInfo) {
    var (itsTargetDirection, itsDistance, itsTargetSpeed, _) = theTargetInfo;

    if (itsDistance < 300f) {
      itsNavigator.MoveDirection(itsTargetDirection, itsDistance, itsTargetSpeed,
                                 itsAttackMode);
    } else {
      if (0f <= itsProwlRange) {
        itsNavigator.ProwlAround();
      } else {
        itsNavigator.GoFree();
      }
    }
    // OPENING and CLOSING have no case, so no new flap command is issued while the motor runs,
    // even if the target crosses back. The 27.5 and 28.5 thresholds leave a gap that stops a
    // target near 28 from toggling the flap. If the target is beyond 28.5 when OpeningDone
    // arrives, the next call closes the flap immediately.
    switch (itsFlapPhase) {
      case enumD53FlapPhase.CLOSE:
        if (itsDistance < 27.5f) {
          itsFlapPhase = enumD53FlapPhase.OPENING;
          // The phase is set before OpenFlap, so a callback that runs at once still leaves the
          // phase as OPEN rather than being overwritten by OPENING.
          itsFlapMotor.OpenFlap(OpeningDone);
        }
        break;
      case enumD53FlapPhase.OPEN:
        if (28.5f < itsDistance) {
          itsFlapPhase = enumD53FlapPhase.CLOSING;
          itsFlapMotor.CloseFlap(ClosingDone);
        }
        break;
    }
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  private void OpeningDone () {
    // Passed to OpenFlap, and moves the flap into the phase where closing is checked.
    itsFlapPhase = enumD53FlapPhase.OPEN;
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  private void ClosingDone () {
    itsFlapPhase = enumD53FlapPhase.CLOSE;
  }

  // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

  public override int RefEnemyId() => 53;
}
