/*
 * Scrolls this object downward at itsScrollSpeed hundredths of a unit per second. Its height wraps
 * by 10.24 once it drops below -5.12, so a repeating backdrop loops. Awake picks a random x
 * between -1 and 1 once.
 */
using UnityEngine;
public class BackdropMotor0 : MonoBehaviour {
    [SerializeField]
    private int itsScrollSpeed;
    private Transform itsTransform;
    private Vector3 itsPosition;
    private float itsPosY;
    private float itsSpeed;
    private void Awake() {
        itsTransform = transform;
        itsPosition = itsTransform.position;
        itsPosition.x = Random.Range(-1f, 1f);
        itsTransform.position = itsPosition;
        itsPosY = itsPosition.y;
        // For example, a speed of 50 moves 0.5 units per second.
        itsSpeed = itsScrollSpeed * 0.01f;
    }
    private void Update() {
        itsPosY -= itsSpeed * Time.deltaTime;
        if (itsPosY < -5.12f) {
            itsPosY += 10.24f;
        }
        itsPosition.y = itsPosY;
        itsTransform.position = itsPosition;
    }
}
