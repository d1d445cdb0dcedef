/*
 * Walks the elder to rest by one of two routes, picked by whether the facing direction is below 3.
 * Both routes join at Rest1c1 and end by calling the stored callback; StartToRest2 and
 * StartToRest3 take the later legs.
 */
using System;

public class DormitoryElderNavigator : NpcNavigator
{
	Action itsDoneSignal;

	public void StartToRest1(Action theDoneSignal)
	{
		itsDoneSignal = theDoneSignal;

		if(RefFaceDirection() < 3)
		{
			StartToRest1a();
		}
		else
		{
			StartToRest1b();
		}
	}

	public void StartToRest1a()
	{
		StepWest(2, Rest1a2);
	}

	void Rest1a2()
	{
		StepNorth(3, Rest1c1);
	}

	public void StartToRest1b()
	{
		StepNorth(1, Rest1b2);
	}

	void Rest1b2()
	{
		StepWest(2, Rest1b3);
	}

	void Rest1b3()
	{
		StepNorth(2, Rest1c1);
	}

	void Rest1c1()
	{
		StepWest(3, Rest1c2);
	}

	void Rest1c2()
	{
		StepNorth(0, Rest1c3);
	}

	void Rest1c3()
	{
		itsDoneSignal();
	}

	public void StartToRest2(Action theDoneSignal)
	{
		StepNorth(1, theDoneSignal);
	}

	public void StartToRest3()
	{
		GoOut();
	}
}
