/*
 * Hands the map sprites and the player to the static Setup of both door motors in Awake, then
 * removes itself.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AutoDoorSetup : MonoBehaviour
{
  [SerializeField] private Transform itsPlayer;

  private void Awake()
  {
    var theSprites = GameSpriteProvider1.GetMap();
    AutoDoorMotor.Setup(theSprites, itsPlayer);
    SideDoorMotor.Setup(theSprites, itsPlayer);
    Destroy(this);
  }
}
