/*
 * Shows three notes for a short window, then fades them out with the side notes first.
 * OpenNote(true) sets the window end to now plus itsOpeningTime and starts the fade coroutine. Any
 * OpenNote call before that end activates all three notes, while a call after it does nothing.
 * CloseNote deactivates them at once but does not stop a running coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class OperationNoteFader : MonoBehaviour
{
	[SerializeField]
	float itsOpeningTime = 1.0f;
	[SerializeField]
	GameObject	itsCenterNote;
	[SerializeField]
	GameObject	itsLeftNote;
	[SerializeField]
	GameObject	itsRightNote;

	float itsOpeningLimit;
	
	public void OpenNote (bool theOpeningFlag)
	{
        print ("GuideOn");
        if (theOpeningFlag) {
            itsOpeningLimit = Time.time + itsOpeningTime;
            StartCoroutine (OpeningSequence ());
        }
        if (Time.time < itsOpeningLimit) {
            itsCenterNote.SetActive (true);
            itsLeftNote   .SetActive (true);
            itsRightNote  .SetActive (true);
        }
    }

	IEnumerator OpeningSequence ()
	{
		var theCenterImage = itsCenterNote.GetComponent<Image>();
		var theCenterColor = theCenterImage.color;
		float theCenterAlpha = theCenterColor.a;
		var theLeftImage = itsLeftNote.GetComponent<Image>();
		var theLeftColor = theLeftImage.color;
		float theLeftAlpha = theLeftColor.a;
		var theRightImage = itsRightNote.GetComponent<Image>();
		var theRightColor = theRightImage.color;
		float theRightAlpha = theRightColor.a;

		yield return new WaitForSeconds (itsOpeningTime);

		// Alpha drops by 0.5 per second and is clamped at 0. From a starting alpha of 1, each
		// stage lasts about 2 seconds, about 5 seconds in all with the default 1-second wait.
		while (0 < theLeftAlpha || 0 < theRightAlpha) {
			theLeftAlpha -= Time.deltaTime * 0.5f;
			theLeftColor.a = 0 < theLeftAlpha ? theLeftAlpha : 0;
			theLeftImage.color = theLeftColor;
			theRightAlpha -= Time.deltaTime * 0.5f;
			theRightColor.a = 0 < theRightAlpha ? theRightAlpha : 0;
			theRightImage.color = theRightColor;
			yield return null;
		}

		itsLeftNote.SetActive (false);
		itsRightNote.SetActive (false);

		while (0 < theCenterAlpha) {
			theCenterAlpha -= Time.deltaTime * 0.5f;
			theCenterColor.a = 0 < theCenterAlpha ? theCenterAlpha : 0;
			theCenterImage.color = theCenterColor;
			yield return null;
		}

		itsCenterNote.SetActive(false);
	}

	public void CloseNote ()
	{
        print ("GuideOff");
        itsCenterNote.SetActive (false);
		itsLeftNote.   SetActive (false);
		itsRightNote.  SetActive (false);
    }	
}
