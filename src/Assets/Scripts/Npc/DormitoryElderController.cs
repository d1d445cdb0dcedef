/*
 * Hooks the dialog's rest signal to a chain: the elder walks to the door, opens it, steps through,
 * closes it, walks out and ends the dialog, with each step passing the next as its callback. On
 * one wake in ten the elder starts hidden.
 */
using UnityEngine;

public class DormitoryElderController : MonoBehaviour
{
	[SerializeField]
	EldersDoorAction itsDoor;

	void Awake()
	{
		var theDialog = GetComponent<DormitoryElderDialog>();

		theDialog.SetDelegate(RestStep1);

		if(Random.value < 0.1f)
		{
			var theMotor = GetComponent<NpcMotor>();

			theMotor.Hide();
		}
	}

	void RestStep1()
	{
		var theNavigator = GetComponent<DormitoryElderNavigator>();

		theNavigator.StartToRest1(RestStep2);
	}

	void RestStep2()
	{
		itsDoor.DoorOpen(RestStep3);
	}

	void RestStep3()
	{
		var theNavigator = GetComponent<DormitoryElderNavigator>();

		theNavigator.StartToRest2(RestStep4);
	}

	void RestStep4()
	{
		itsDoor.DoorClose(RestStep5);
	}

	void RestStep5()
	{
		var theNavigator = GetComponent<DormitoryElderNavigator>();
		theNavigator.StartToRest3();

		var theDialog = GetComponent<DormitoryElderDialog>();
		theDialog.RestEnd();
	}
}
