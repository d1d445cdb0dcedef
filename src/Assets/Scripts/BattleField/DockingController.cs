/*
 * Keeps a part attached to its parent, either through kinematic rigidbodies or through a joint,
 * and detaches it on DockOff. Start picks KINEMATIC when the part's rigidbody is already
 * kinematic; otherwise it picks JOINT and adds an unbreakable FixedJoint to the parent's rigidbody
 * if no joint exists. A docked part gets DockingAction(true), sent to itself and broadcast to its
 * children. DockOff moves the part under the enemy space, frees the rigidbodies or destroys the
 * joint, sends DockingAction(false) and returns to NONE. Children that have their own
 * DockingController are skipped by both steps.
 */
using UnityEngine;

public class DockingController : MonoBehaviour {
    private enum enumDockingStatus { NONE, JOINT, KINEMATIC }

    [SerializeField] private bool itsFreeJointFlag;

    private Transform       itsTransform;
    private Joint           itsJoint;
    private enumDockingStatus itsStatus;

    private void Awake () {
        itsTransform = transform;
    }

    private void Start () {
        Transform theParentTransform = itsTransform.parent;
        Rigidbody theRigidbody       = GetComponent<Rigidbody>();

        // Without both a parent and a rigidbody the status stays NONE, so no message is sent and
        // DockOff does nothing.
        if (theParentTransform && theRigidbody) {
            if (theRigidbody.isKinematic) {
                itsStatus = enumDockingStatus.KINEMATIC;
                SetKinematic(true);
            } else {
                itsStatus = enumDockingStatus.JOINT;
                itsJoint = GetComponent<Joint>();

                if (!itsJoint) {
                    itsJoint = gameObject.AddComponent<FixedJoint>();
                    itsJoint.connectedBody = itsTransform.parent.GetComponent<Rigidbody>();

                    if (itsJoint.connectedBody) {
                        itsJoint.breakForce = float.PositiveInfinity;
                        itsJoint.breakTorque = float.PositiveInfinity;
                        itsJoint.enablePreprocessing = false;
                    } else {
                        // With no parent rigidbody the status falls back to NONE, so DockOff later
                        // ignores this part.
                        itsStatus = enumDockingStatus.NONE;
                        LogHandler.DisplayLog("DockingController: There is no parent.");
                    }
                }
            }
        }

        // Relies on the enum order NONE < JOINT < KINEMATIC.
        if (enumDockingStatus.NONE < itsStatus)
            DockingMessage(true);
    }

    public void DockOff () {
        if (enumDockingStatus.NONE < itsStatus) {
            // If the shared enemy space is null, the part becomes a scene root.
            itsTransform.parent = BattleFieldController.itsEnemySpace;

            if (itsStatus == enumDockingStatus.KINEMATIC) {
                SetKinematic(false);
            } else
                Destroy(itsJoint);

            DockingMessage(false);

            itsStatus = enumDockingStatus.NONE;
        }
    }

    private void SetKinematic (bool theValue) {
        Rigidbody theRigidbody;
        Transform theTransform;
        int count = itsTransform.childCount;

        theRigidbody = GetComponent<Rigidbody>();
        if (theRigidbody) theRigidbody.isKinematic = theValue;

        // Only direct children are visited.
        for (int i = 0; i < count; ++i) {
            theTransform = itsTransform.GetChild(i);

            if (theTransform.GetComponent<DockingController>() == false) {
                theRigidbody = theTransform.GetComponent<Rigidbody>();

                if (theRigidbody)
                    if (!itsFreeJointFlag || !theRigidbody.GetComponent<HingeJoint>())
                        theRigidbody.isKinematic = theValue;
            }
        }
    }

    private void DockingMessage (bool theStatus) {
        Transform theTransform;
        int count = itsTransform.childCount;

        SendMessage("DockingAction", theStatus, SendMessageOptions.DontRequireReceiver);

        for (int i = 0; i < count; ++i) {
            theTransform = itsTransform.GetChild(i);
            if (theTransform.GetComponent<DockingController>() == false)
                theTransform.BroadcastMessage("DockingAction", theStatus, SendMessageOptions.DontRequireReceiver);
        }
    }
}
