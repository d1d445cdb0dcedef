/*
 * Shows a field name on a UI Text that is hidden at Awake. SetFieldName sets the string and starts
 * a fade: it waits 0.2 s, fades in at 4 alpha per second (about 0.25 s), holds for 1 s, fades out
 * at 0.2 per second (about 5 s), then destroys its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class FieldNameAction : MonoBehaviour
{
	private Text	itsText;

	private void Awake ()
	{
		itsText = GetComponent <Text> ();
		itsText.enabled = false;
	}

	public void SetFieldName (string theName)
	{
		itsText.text = theName;
		StartCoroutine( FieldNameSequence() );
	}

	private System.Collections.IEnumerator FieldNameSequence ()
	{
		Color	lColor = itsText.color;
		float	lAlpha = 0f;
		yield return new WaitForSeconds (0.2f);

		lColor.a = lAlpha;
		itsText.color = lColor;
		itsText.enabled = true;
		while (lAlpha < 1f) {
			lAlpha += 4f * Time.deltaTime;
			lColor.a = Mathf.Min (lAlpha, 1f);
			itsText.color = lColor;
			yield return null;
		}

		lAlpha = 1f;
		lColor.a = lAlpha;
		yield return new WaitForSeconds (1f);

		while (0f < lAlpha) {
			lAlpha -= 0.2f * Time.deltaTime;
			lColor.a = Mathf.Max (lAlpha, 0f);
			itsText.color = lColor;
			yield return null;
		}

		Destroy (gameObject);
	}
}
