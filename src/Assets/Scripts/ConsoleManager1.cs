/*
 * Fills in ConsoleManager's hooks. SetupSprites assigns the console and plane sprites.
 * StartConsole plays the console sound, shows the entry name and evaluates the commendation
 * badges. StopConsole clears the name and hides the badges.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ConsoleManager1 : ConsoleManager
{
  protected override void SetupSprites()
  {
    var theConsoleSprites = GameSpriteProvider.GetConsole();
    var consoleTransform = transform;
    consoleTransform.Find("ConsoleU").GetComponent<Image>().sprite = theConsoleSprites[0];
    consoleTransform.Find("ConsoleD").GetComponent<Image>().sprite = theConsoleSprites[1];
    itsMaskImage.sprite = GameSpriteProvider.GetPlane();
  }

  protected override void StartConsole()
  {
    AudioClipPlayer1.PlayConsole();
    transform.Find("PlayerName").GetComponent<Text>()
                                .text = itsStatusHolder.GetEntryName();
    // StopConsole's CloseDisplay hides only the badge images this call leaves in place.
    GetComponent<CommendationDisplay>().EvaluateStatus();
  }

  protected override void StopConsole()
  {
    transform.Find("PlayerName").GetComponent<Text>().text = "";
    GetComponent<CommendationDisplay>().CloseDisplay();
  }
}
