/*
 * Decides whether and where the girl appears, and reacts to her sensor. itsPositionFlag records
 * which of two spots she stands at. Each escape route runs from one spot to the other, and its end
 * handler flips the flag and restarts the sensor. On the first hit she stays to talk if the
 * dialog's Setup finds the friendship high enough; otherwise she flees, as on later hits.
 */
using UnityEngine;

public class DormitoryGirlController : MonoBehaviour
{
	DormitoryGirlDialog itsDialog;
	DormitoryGirlSensor itsSensor;
	bool itsPositionFlag;
	bool itsEscapeFlag;
	bool itsInitFlag = true;	// 初めのセンサー反応以降でfalseになる

	void Awake()
	{
		NpcMotor theMotor = GetComponent<NpcMotor>();
		itsDialog = GetComponent<DormitoryGirlDialog>();
		itsSensor = GetComponent<DormitoryGirlSensor>();

		// ５分の４の確率で登場
		if(Random.value < 0.8f)
		{
			// 現れる位置を決める
			itsPositionFlag = Random.value < 0.65f;
			// Of the 80 percent who appear, 65 percent start at (62, -24), so about 52 percent
			// overall.
			if(itsPositionFlag)
			{
				theMotor.Teleport(62, -24, 1);
			}
			// センサー起動前に位置を決定
			itsSensor.StartSensor(SensorHit);
		}
		else
		{
			itsPositionFlag = false;
			theMotor.Hide();
			itsSensor.StopSensor();
		}
	}

	void SensorHit(int theDirection)
	{
		if(itsInitFlag)
		{
			if(itsDialog.Setup())
			{
				itsSensor.StopSensor();
			}
			else
			{
				StartEscape(theDirection);
			}
			itsInitFlag = false;
		}
		else if(!itsEscapeFlag)
		{
			StartEscape(theDirection);
		}
	}

	void StartEscape(int theDirection)
	{
		// 避難ルートを割り出す為にナビゲーターを用意
		DormitoryGirlNavigator theNavigator = GetComponent<DormitoryGirlNavigator>();
		itsSensor.PauseSensor();	// 避難中はセンサーを使用しない
		itsDialog.Escape();

		// Only the listed sensor directions have a route from the current spot; any other
		// direction starts no route.
		if(itsPositionFlag)
		{
			if(theDirection == -1)
			{
				itsEscapeFlag = true;
				theNavigator.Escape2b(EscapeEnd1);
			}
			else if(theDirection == 1)
			{
				itsEscapeFlag = true;
				theNavigator.Escape2a(EscapeEnd1);
			}
			else
			{
				print("ERR " + theDirection.ToString());
			}
		}
		else
		{
			if(theDirection == -2)
			{
				itsEscapeFlag = true;
				theNavigator.Escape1a(EscapeEnd2);
			}
			else if(theDirection == 3)
			{
				itsEscapeFlag = true;
				theNavigator.Escape1b(EscapeEnd2);
			}
			else if(theDirection == -1)
			{
				itsEscapeFlag = true;
				theNavigator.Escape1c(EscapeEnd2);
			}
			else
			{
				print("ERR " + theDirection.ToString());
			}
		}
	}

	void EscapeEnd1()
	{
		itsPositionFlag = false;
		itsEscapeFlag = false;
		itsSensor.StartSensor(SensorHit);
	}

	void EscapeEnd2()
	{
		itsPositionFlag = true;
		itsEscapeFlag = false;
		itsSensor.StartSensor(SensorHit);
	}
}
