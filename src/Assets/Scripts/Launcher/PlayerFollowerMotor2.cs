/*
 * Copies the target's x and y onto this object each LateUpdate. Positions are assigned from a
 * Vector2, so z becomes 0. Once the target is destroyed, the component removes itself and the
 * object stays where it is.
 */
using UnityEngine;

public class PlayerFollowerMotor2 : MonoBehaviour
{
  [SerializeField]
  private Transform itsTarget;

  private Transform itsTransform;
  private Vector2 itsFollowPosition;

  private void Awake()
  {
    itsTransform = transform;
    itsFollowPosition = itsTarget.position;
    itsTransform.position = itsFollowPosition;
  }

  private void LateUpdate()
  {
    if (itsTarget) {
      itsFollowPosition.x = itsTarget.position.x;
      itsFollowPosition.y = itsTarget.position.y;
      itsTransform.position = itsFollowPosition;
    }
    else {
      Destroy(this);
    }
  }
}
