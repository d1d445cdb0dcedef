/*
 * Measures frames per second over windows of at least half a second; GetStatus returns the last
 * window's rounded rate, and 0 before the first window ends.
 */
using UnityEngine;
public class FrameRateMonitor : MonoBehaviour
{
	private int itsFrameCount;

	private float itsStartTime;

	private int itsFrameRate;

	private void Update()
	{
		itsFrameCount++;
		float theTime = Time.time - itsStartTime;
		if (0.5f <= theTime)
		{
			itsFrameRate = Mathf.RoundToInt(itsFrameCount / theTime);
			itsFrameCount = 0;
			itsStartTime = Time.time;
		}
	}

	public int GetStatus()
	{
		return itsFrameRate;
	}
}
