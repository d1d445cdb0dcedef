/*
 * A console variant that fills the console images from GameSpriteProvider. On start it plays a
 * sound, shows the radar plane and starts the nav and status displays. On stop it hides and stops
 * them and clears the area name.
 */
using UnityEngine;
using UnityEngine.UI;
public class ConsoleManager2 : ConsoleManager {
	[SerializeField] GameObject	itsRaderPlane;
	protected override void SetupSprites()
	{
		Transform	itsConsoleTransform = transform;
		Sprite[]	itsConsoleSprite = GameSpriteProvider.GetConsole();
		// The console sprite array must hold the upper image at 0 and the lower at 1.
		itsConsoleTransform.Find("ConsoleU").GetComponent<Image>().sprite = itsConsoleSprite[0];
		itsConsoleTransform.Find("ConsoleD").GetComponent<Image>().sprite = itsConsoleSprite[1];
		itsMaskImage.sprite = GameSpriteProvider.GetPlane();
	}
	protected override void StartConsole()
	{
		AudioClipPlayer2.PlayConsole();
		itsRaderPlane.SetActive(true);
		GetComponent<NavInfoDisplay>().NavStart();
		GetComponent<PlayerStatusDisplay>().DisplayStart();
	}
	protected override void StopConsole()
	{
		itsRaderPlane.SetActive(false);
		GetComponent<NavInfoDisplay>().NavStop();
		GetComponent<PlayerStatusDisplay>().DisplayStop();
		// Clearing the area name here means a restarted console shows no stale name until
		// SetAreaName is called.
		transform.Find("AreaName").GetComponent<Text>().text = "";
	}
	public void SetAreaName(string theAreaName)
	{
		transform.Find("AreaName").GetComponent<Text>().text = theAreaName;
	}
}
