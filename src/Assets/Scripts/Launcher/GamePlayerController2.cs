/*
 * Drives the player ship from input and runs its warp in and warp out. While active, Update turns
 * the Up/Down and Right/Left buttons into thrust and rotation on the ThrustMotor, and applies a
 * change only when the key combination differs from the last frame. Sortie warps the ship in
 * through a spawned portal and sets z to 0 at the portal's peak. It then starts armament and calls
 * the done callback once armament reports back. Withdraw stops input, the motor and armament, then
 * warps out to z 100. Both flows store their callback in itsDoneSignal, so the later call's
 * callback wins.
 */
using UnityEngine;

public class GamePlayerController2 : MonoBehaviour, IBattleObjectMark
{
  private enum enumThrustKey
  {
    NONE, FWD, BWD, BOTH
  };

  private enum enumTurnKey
  {
    NONE, RIGHT, LEFT, BOTH
  };

  [SerializeField]
  private SortieManagerS itsSortieManager;

  [SerializeField]
  private GameObject itsWarpPortal;

  private ThrustMotor itsThrustMotor;

  /// <summary>
  /// Last applied key combination; it is compared each frame so SetThrust and SetRotate are called
  /// only on a change.
  /// </summary>
  private enumThrustKey itsThrustKey;
  private enumTurnKey itsTurnKey;

  private bool itsActiveFlag;

  /// <summary>
  /// Set by Sortie and replaced by Withdraw; called when the current warp flow finishes.
  /// </summary>
  private System.Action itsDoneSignal;
  /// <summary>
  /// Given to Sortie and called only from LifeGone, so Sortie must run first.
  /// </summary>
  private System.Action itsOutSignal;

  private void Awake()
  {
    itsThrustMotor = GetComponent<ThrustMotor>();
  }

  private void Update()
  {
    if (itsActiveFlag) {
      // While the "void" button is held, all input is ignored and the ship is stopped.
      if (!Input.GetButton("void")) {
        //  thrust control

        enumThrustKey theThrustKey = enumThrustKey.NONE;
        enumTurnKey theTurnKey = enumTurnKey.NONE;

        if (Input.GetButton("Up")) {
          // The enum values work as bit sums: FWD is 1 and BWD is 2, so holding both gives 3,
          // which is BOTH.
          theThrustKey += (int)enumThrustKey.FWD;
        }
        if (Input.GetButton("Down")) {
          theThrustKey += (int)enumThrustKey.BWD;
        }

        // The thrust depends on the previous combination. From NONE or BOTH, a single key gives
        // full thrust. Adding the opposite key to one already held gives a fifth of the first
        // key's thrust: FWD then BOTH gives 0.2, BWD then BOTH gives -0.2, and BOTH then NONE
        // gives 0.
        if (theThrustKey != itsThrustKey) {
          switch (itsThrustKey) {
            case enumThrustKey.NONE:
            case enumThrustKey.BOTH:
              switch (theThrustKey) {
                case enumThrustKey.FWD:
                  itsThrustMotor.SetThrust(1.0f);
                  break;
                case enumThrustKey.BWD:
                  itsThrustMotor.SetThrust(-1.0f);
                  break;
                default:
                  itsThrustMotor.SetThrust(0);
                  break;
              }
              break;
            case enumThrustKey.FWD:
              switch (theThrustKey) {
                case enumThrustKey.BWD:
                  itsThrustMotor.SetThrust(-1.0f);
                  break;
                case enumThrustKey.BOTH:
                  itsThrustMotor.SetThrust(0.2f);
                  break;
                default:
                  itsThrustMotor.SetThrust(0);
                  break;
              }
              break;
            case enumThrustKey.BWD:
              switch (theThrustKey) {
                case enumThrustKey.FWD:
                  itsThrustMotor.SetThrust(1.0f);
                  break;
                case enumThrustKey.BOTH:
                  itsThrustMotor.SetThrust(-0.2f);
                  break;
                default:
                  itsThrustMotor.SetThrust(0);
                  break;
              }
              break;
          }
          itsThrustKey = theThrustKey;
        }

        //  turn control

        if (Input.GetButton("Right")) {
          // Uses the same bit-sum scheme as thrust (RIGHT 1, LEFT 2, both 3): RIGHT then BOTH
          // gives rotate 0.2, and LEFT then BOTH gives -0.2.
          theTurnKey += (int)enumTurnKey.RIGHT;
        }
        if (Input.GetButton("Left")) {
          theTurnKey += (int)enumTurnKey.LEFT;
        }

        if (theTurnKey != itsTurnKey) {
          switch (itsTurnKey) {
            case enumTurnKey.NONE:
            case enumTurnKey.BOTH:
              switch (theTurnKey) {
                case enumTurnKey.RIGHT:
                  itsThrustMotor.SetRotate(1.0f);
                  break;
                case enumTurnKey.LEFT:
                  itsThrustMotor.SetRotate(-1.0f);
                  break;
                default:
                  itsThrustMotor.SetRotate(0);
                  break;
              }
              break;
            case enumTurnKey.RIGHT:
              switch (theTurnKey) {
                case enumTurnKey.LEFT:
                  itsThrustMotor.SetRotate(-1.0f);
                  break;
                case enumTurnKey.BOTH:
                  itsThrustMotor.SetRotate(0.2f);
                  break;
                default:
                  itsThrustMotor.SetRotate(0);
                  break;
              }
              break;
            case enumTurnKey.LEFT:
              switch (theTurnKey) {
                case enumTurnKey.RIGHT:
                  itsThrustMotor.SetRotate(1.0f);
                  break;
                case enumTurnKey.BOTH:
                  itsThrustMotor.SetRotate(-0.2f);
                  break;
                default:
                  itsThrustMotor.SetRotate(0);
                  break;
              }
              break;
          }
          itsTurnKey = theTurnKey;
        }
      }
      else {
        itsThrustMotor.SetThrust(0.0f);
        itsThrustMotor.SetRotate(0.0f);
        // Resetting to NONE makes the next unblocked frame apply any held keys as a fresh press.
        itsThrustKey = enumThrustKey.NONE;
        itsTurnKey = enumTurnKey.NONE;
      }
    }
  }

  public void Sortie(System.Action theDoneSignal, System.Action theOutSignal)
  {
    itsDoneSignal = theDoneSignal;
    itsOutSignal = theOutSignal;

    GameObject thePortal = Instantiate(itsWarpPortal);
    PortalAction thePortalAction = thePortal.GetComponent<PortalAction>();
    // The portal calls SortieWarp at full opacity and SortieDone after it has faded out.
    thePortalAction.StartWarp(transform, SortieWarp, SortieDone);
  }

  private void SortieWarp()
  {
    Vector3 thePosition = transform.position;
    thePosition.z = 0;
    transform.position = thePosition;
  }

  private void SortieDone()
  {
    ArmamentManagerS theArmamentManager = GetComponent<ArmamentManagerS>();
    // ArmamentDone, and through it the caller's done callback, runs only when the armament manager
    // invokes it.
    theArmamentManager.ArmamentStart(ArmamentDone);
  }

  private void ArmamentDone()
  {
    itsDoneSignal();
  }

  public void Activate()
  {
    itsActiveFlag = true;
  }

  public void Withdraw(System.Action theDoneSignal)
  {
    itsDoneSignal = theDoneSignal;

    itsActiveFlag = false;
    itsThrustMotor.SetThrust(0);
    itsThrustMotor.SetRotate(0);

    ArmamentManagerS theArmamentManager = GetComponent<ArmamentManagerS>();
    theArmamentManager.ArmamentStop();

    // Lets child components react to leaving; no receiver is required.
    BroadcastMessage("LeaveForHome", SendMessageOptions.DontRequireReceiver);

    GameObject thePortal = Instantiate(itsWarpPortal);
    PortalAction thePortalAction = thePortal.GetComponent<PortalAction>();
    thePortalAction.StartWarp(transform, WithdrawWarp, WithdrawDone);
  }

  private void WithdrawWarp()
  {
    Vector3 thePosition = transform.position;
    thePosition.z = 100;
    transform.position = thePosition;
  }

  private void WithdrawDone()
  {
    itsDoneSignal();
  }

  /// <summary>
  /// Stops input handling in Update; thrust and rotation keep the last values set.
  /// </summary>
  private void LifeEnding()
  {
    itsActiveFlag = false;
  }

  private void LifeGone()
  {
    // Reports the failure first, then calls the out callback stored by Sortie.
    itsSortieManager.BattleFail();
    itsOutSignal();
  }
}
