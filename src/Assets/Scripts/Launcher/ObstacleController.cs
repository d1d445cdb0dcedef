/*
 * Caches its transform and ThrustMotor in Awake. In Start it gives its RadarBlip child radar
 * sprite 3 and a fixed color, then calls the SetupObstacle hook that subclasses override. RefSize
 * returns the serialized size.
 */
using UnityEngine;

public class ObstacleController : MonoBehaviour, IBattleObjectMark
{
  [SerializeField]
  private float itsSize = 1;

  protected Transform itsTransform;
  protected ThrustMotor itsThrustMotor;

  private void Awake() {
    itsTransform = transform;
    itsThrustMotor = GetComponent<ThrustMotor>();
  }

  private void Start() {
    SpriteRenderer theRadarBlipRenderer = itsTransform.Find("RadarBlip").GetComponent<SpriteRenderer>();

    theRadarBlipRenderer.sprite = GameSpriteProvider2.GetRadarItem()[3];
    theRadarBlipRenderer.color = new Color(1f, 0f, 0.8f);

    SetupObstacle();
  }

  protected virtual void SetupObstacle() {}

  public float RefSize() {
    return itsSize;
  }
}
