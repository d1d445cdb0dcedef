/*
 * In the editor, writes the frame-rate monitor's status to a Text every frame. Outside the editor,
 * Awake destroys that Text's object and this component.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameMonitorAction : MonoBehaviour
{
	[SerializeField]
	private Text itsFrameRateText;

	private FrameRateMonitor itsFrameRateMonitor;

	private void Awake()
	{
		if (!Application.isEditor)
		{
			Destroy(itsFrameRateText.gameObject);
			Destroy(this);
		}
		else
		{
			itsFrameRateMonitor = GetComponent<FrameRateMonitor>();
		}
	}

	private void Update()
	{
		itsFrameRateText.text = itsFrameRateMonitor.GetStatus().ToString();
	}
}
