/*
 * Projects this object's position plus itsOffset through a camera into screen pixels or viewport
 * coordinates (0–1 across the view). Camera.main is used by default.
 */
using UnityEngine;
using UnityEngine.UI;
public class UiObjectPointer : MonoBehaviour {
    [SerializeField]
    private Vector3 itsOffset = Vector3.zero;
    private Transform itsTransform;
    private void Awake() {
        itsTransform = transform;
    }
    public Vector3 GetScreenPoint() {
        return GetScreenPoint(Camera.main);
    }
    public Vector3 GetScreenPoint(Camera theCamera) {
        Vector3 point = theCamera.WorldToScreenPoint(itsTransform.position + itsOffset);
        // z would otherwise hold the distance from the camera in world units; zeroing it leaves a
        // flat 2D point.
        point.z = 0f;
        return point;
    }
    public Vector3 GetViewportPoint() {
        return GetViewportPoint(Camera.main);
    }
    public Vector3 GetViewportPoint(Camera theCamera) {
        Vector3 point = theCamera.WorldToViewportPoint(itsTransform.position + itsOffset);
        point.z = 0f;
        return point;
    }
}
