/*
 * A shell base. In Start it spawns the warhead prefab as a child at the shell's position and
 * rotation, moves every descendant to the shell's layer, and passes the stored levels to the
 * SetupWarhead hook. SetShellLevel must run before Start, or the defaults 1 and 0 are used.
 */
using UnityEngine;

public class ShellController : MonoBehaviour, IBattleObjectMark {
	//********************************************************************
	[SerializeField]
	private GameObject itsWarheadPrefab;
	
	private int itsShellLevel = 1;
	private int itsLuckLevel = 0;
	protected WarheadAction itsWarheadAction;
	
	//********************************************************************
	void Start()
	{
		Transform shellTransform = transform;
		
		GameObject theWarhead = Instantiate(
			itsWarheadPrefab,
			shellTransform.position,
			shellTransform.rotation,
			shellTransform
		);
		
		Transform[] theTransforms = GetComponentsInChildren<Transform>(true);
		// Kept so subclasses can reach the warhead after Start.
		itsWarheadAction = theWarhead.GetComponent<WarheadAction>();
		
		if( theTransforms != null ) {
			foreach( Transform t in theTransforms ) {
				t.gameObject.layer = gameObject.layer;
			}
		}
		
		SetupWarhead( theWarhead.transform, itsShellLevel, itsLuckLevel );
	}
	
	//--------------------------------------------------------------------
	protected virtual void SetupWarhead( Transform theWarhead, int theShellLevel, int theLuckLevel )
	{
	}

	//********************************************************************
	public void SetShellLevel( int theLevel, int theLuck )
	{
		itsShellLevel = theLevel;
		itsLuckLevel = theLuck;
	}
	
	//********************************************************************
	void TerminalClear()
	{
		GameObject.Destroy( gameObject );
	}
}
