/*
 * Scales the CompositeDamage of both warhead fire emitters by shell level and luck. On
 * LifeCritical it calls SelfFire(0.05) on the warhead action, which exists only after
 * ShellController.Start.
 */
using UnityEngine;

public class MaelstromController : ShellController {
	//********************************************************************
	protected override void SetupWarhead( Transform theWarhead, int theShellLevel, int theLuckLevel )
	{
		CompositeDamage cd1 = theWarhead.Find("FireEmitter1").GetComponent<CompositeDamage>();
		cd1.SetPowerRate( theShellLevel );
		cd1.SetLuckLevel( theLuckLevel );
		
		CompositeDamage cd2 = theWarhead.Find("FireEmitter2").GetComponent<CompositeDamage>();
		cd2.SetPowerRate( theShellLevel );
		cd2.SetLuckLevel( theLuckLevel );
	}

	//********************************************************************
	void LifeCritical()
	{
		itsWarheadAction.SelfFire( 0.05f );
	}
}
