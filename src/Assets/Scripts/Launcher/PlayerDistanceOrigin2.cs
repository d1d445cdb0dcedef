/*
 * Measures XY distances from the object whose Awake ran last, through static methods, so such an
 * object must exist before any call.
 */
using UnityEngine;

public class PlayerDistanceOrigin2 : MonoBehaviour
{
  private Transform itsTransform;

  private static PlayerDistanceOrigin2 itsInstance;

  void Awake() {
    itsInstance = this;
    itsTransform = transform;
  }

  private static readonly float itsRadarRange = 300;
  private static readonly float itsSightRange = 30 * Mathf.Sqrt(2);

  /// <summary>
  /// The gap is distance minus range minus margin, and below 0 means inside. For example, distance
  /// 310 with margin 5 gives a gap of 5, which is outside the radar range of 300.
  /// </summary>
  public static float GetRadarGap(Transform theTransform, float theMargin = 0)
  {
    return GetDistance(theTransform) - itsRadarRange - theMargin;
  }

  public static float GetSightGap(Transform theTransform, float theMargin = 0)
  {
    return GetDistance(theTransform) - itsSightRange - theMargin;
  }

  public static float GetDistance(Transform theTransform)
  {
    Vector2 myPosition = theTransform.position;

    return (myPosition - itsInstance.GetPositionIn()).magnitude;
  }

  public static Vector2 GetPosition()
  {
    return itsInstance.GetPositionIn();
  }

  private Vector2 GetPositionIn()
  {
    return itsTransform.position;
  }
}
