/*
 * Gives this object's SpriteRenderer radar sprite 1 on Start, then removes this component.
 */
using UnityEngine;

public class HomeMarkSetup : MonoBehaviour
{
  // Use this for initialization
  void Start()
  {
    SpriteRenderer theMyRenderer = GetComponent<SpriteRenderer>();

    theMyRenderer.sprite = GameSpriteProvider2.GetRadarItem()[1];

    Destroy(this);
  }
}
