using UnityEngine;

public class EnemySeedAction : MonoBehaviour
{
	private GameObject				itsEnemy;
	private Vector3					itsProwlArea;

	public void Setup (GameObject theEnemy, Vector3 theProwlArea, float theWaitTime)
	{
		itsEnemy = theEnemy;
		itsProwlArea = theProwlArea;
		// A positive wait delays the radar test; a negative one wakes after its magnitude and
		// skips the test.
		if (0f < theWaitTime) Invoke ("StartTest", theWaitTime);
		else if (theWaitTime < 0f) Invoke ("Wakeup", - theWaitTime);
		else StartTest ();
	}

	/// <summary>
	/// Invoke calls this by name, so renaming it breaks the delayed call.
	/// </summary>
	private void StartTest ()
	{
		GetComponent <PlayerDistanceTest2> ().StartRadarTest (Wakeup, null, 100f + itsEnemy.GetComponent <EnemyController> ().RefSize ());
	}

	private void Wakeup ()
	{
		GameObject lObject = Instantiate (itsEnemy, transform.position, transform.rotation);
		lObject.transform.parent = transform.parent;
		lObject.GetComponent <EnemyController> ().SetProwlArea (itsProwlArea);
		Destroy (gameObject);
	}
}
