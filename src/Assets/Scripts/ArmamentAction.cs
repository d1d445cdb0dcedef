/*
 * Base behaviour for a weapon in a slot. Subclasses fill in the Setup, Start, Trigger and Get
 * hooks, and this class holds the trigger and ending state. Awake fills the shared layer masks
 * once and calls SetupArmament. The owner then passes in the layer, main object, level and busy
 * callback, and Start calls StartArmament before giving the main object id to each
 * INeedMainObjectId below it. A table of five wreck counts maps a wreck total to a level.
 */
using UnityEngine;
using System;

public class ArmamentAction : MonoBehaviour {
	//********************************************************************
	protected LayerMask itsTargetLayer = 0;
	protected int itsRuntimeLevel = 1;

	/// <summary>
	/// These are shared by all instances. A value of 0 means they are not filled yet, so the first
	/// Awake fills all three. This relies on the PlayerBody layer index not being 0.
	/// </summary>
	protected static int		itsPlayerLayer = 0;
	private static LayerMask	itsTargetLayerP = 0;
	private static LayerMask	itsTargetLayerE = 0;
	
	private int itsSlotIndex;
	private bool itsTriggerStatus;
	private bool itsEndingStatus;

	protected Transform itsTransform;
	protected GameObject itsMainObject;
	protected int itsMainObjectId;
	protected bool itsPlayerFlag;
	
	private Action<int, bool> itsBusySignal;
	//********************************************************************
	void Awake ()
	{
		if( itsPlayerLayer == 0 ) {
			itsPlayerLayer = LayerMask.NameToLayer( "PlayerBody" );
			itsTargetLayerP = LayerMask.GetMask( "EnemyBody", "EnemyBodyS", "EnemyShield", "Obstacle", "Wreck" );
			itsTargetLayerE = LayerMask.GetMask( "PlayerBody", "PlayerShield", "EnemyBody", "EnemyBodyS", "EnemyShield", "Obstacle", "Wreck" );
		}
		
		itsTransform = transform;
		
		SetupArmament();
	}
	//--------------------------------------------------------------------
	void Start ()
	{
		StartArmament();
		
		// Runs after StartArmament and passes the id from SetMainObject, so SetMainObject must be
		// called before Start or the children get 0.
		INeedMainObjectId[] scripts = GetComponentsInChildren<INeedMainObjectId>();
		if( scripts != null ) {
			foreach( INeedMainObjectId s in scripts ) {
				s.SetMainObjectId( itsMainObjectId );
			}
		}
	}

	//********************************************************************
	protected virtual void SetupArmament()
	{
	}

	//--------------------------------------------------------------------
	protected virtual void StartArmament()
	{
	}

	//********************************************************************
	protected void SendBusySignal( bool theValue )
	{
		if( itsBusySignal != null ) {
			itsBusySignal( itsSlotIndex, theValue );
		}
	}

	//********************************************************************
	void LifeEnding()
	{
		// Nothing in the class calls LifeEnding, BombActivate or LeaveForHome. Whichever arrives
		// first closes the armament, and itsEndingStatus turns the others into no-ops.
		if( !itsEndingStatus ) {
			itsEndingStatus = true;
			CloseArmament();
		}
	}
	//--------------------------------------------------------------------
	void BombActivate()
	{
		if( !itsEndingStatus ) {
			itsEndingStatus = true;
			CloseArmament();
		}
	}
	//--------------------------------------------------------------------
	void LeaveForHome()
	{
		if( !itsEndingStatus ) {
			itsEndingStatus = true;
			CloseArmament();
		}
	}
	//--------------------------------------------------------------------
	void CloseArmament()
	{
		// TriggerOff runs only if the trigger was still on, so subclasses never see an off without
		// an on. TriggerOut always follows.
		if( itsTriggerStatus ) {
			itsTriggerStatus = false;
			TriggerOff();
		}
		
		TriggerOut();
	}

	//********************************************************************
	public bool SetTrigger( bool theValue )
	{
		// After ending, requests are ignored but the status is still returned. Sending the current
		// value again calls no hook.
		if( !itsEndingStatus ) {
			if( theValue != itsTriggerStatus ) {
				itsTriggerStatus = theValue;
				if( theValue ) {
					TriggerOn();
				} else {
					TriggerOff();
				}
			}
		}
		
		return GetStatus();
	}

	//--------------------------------------------------------------------
	protected virtual void TriggerOn()
	{
	}

	//--------------------------------------------------------------------
	protected virtual void TriggerOff()
	{
	}

	//--------------------------------------------------------------------
	protected virtual void TriggerOut()
	{
	}

	//********************************************************************
	public virtual bool GetStatus()
	{
		return false;
	}

	//--------------------------------------------------------------------
	public virtual int GetArmamentId()
	{
		return 0;
	}
	
	//--------------------------------------------------------------------
	public virtual string GetDisplayName()
	{
		return "";
	}

	//--------------------------------------------------------------------
	public virtual bool GetOffsetMode()
	{
		return true;
	}

	//--------------------------------------------------------------------
	public virtual Vector4 GetActionRange()
	{
		return Vector4.zero;
	}

	//********************************************************************
	public void SetBusySignal( Action<int, bool> theBusySignal, int theSlotIndex )
	{
		itsBusySignal = theBusySignal;
		itsSlotIndex = theSlotIndex;
	}

	//--------------------------------------------------------------------
	public void SetRuntimeLevel( int theValue )
	{
		itsRuntimeLevel = theValue;
	}

	//--------------------------------------------------------------------
	public void SetLayer( int theLayer )
	{
		Transform[] transforms = GetComponentsInChildren<Transform>(true);
		if( transforms != null ) {
			foreach( Transform t in transforms ) {
				// Only children still on layer 0 are moved, so parts that already have their own
				// layer keep it.
				if( t.gameObject.layer == 0 ) {
					t.gameObject.layer = theLayer;
				}
			}
		}

		// Weapons on the player layer get the mask without player layers. Any other layer gets the
		// mask that also holds the player and enemy layers.
		itsTargetLayer = ( theLayer == itsPlayerLayer ? itsTargetLayerP : itsTargetLayerE );
	}
	
	//--------------------------------------------------------------------
	public void SetMainObject( GameObject theMainObject )
	{
		itsMainObject = theMainObject;
		itsMainObjectId = theMainObject.GetInstanceID();
	}
	
	//--------------------------------------------------------------------
	public void SetPlayerFlag( bool thePlayerFlag )
	{
		itsPlayerFlag = thePlayerFlag;
	}
	
	//********************************************************************
	public int WreckToLevel( int theWreckCount )
	{
		// The table needs at least five entries, and an entry above 1000 marks a level that cannot
		// be reached. With {10,30,60,100,9999}, 45 wrecks stops at i=2 and gives level 2, and 200
		// wrecks stops at i=4 and gives 4. If all entries are under 1000, a count past the last
		// one gives 5.
		int[] table = GetLevelTable();
		
		int level = 5; 
		for( int i = 0; i < 5; i++ ) {
			if( theWreckCount < table[i] || 1000 < table[i] ) {
				level = i;
				break;
			}
		}
		
		return level;
	}

	//--------------------------------------------------------------------
	public int GetMaxLevel()
	{
		// Scans down from the top for the last entry under 1000. {10,30,60,100,9999} gives 4, and
		// the default table gives 0.
		int[] table = GetLevelTable();
		
		int maxLevel =  0;
		for( int i = 4; 0 <= i; i-- ) {
			if( table[i] < 1000 ) {
				maxLevel = i+1;
				break;
			}
		}
		
		return maxLevel;
	}

	//--------------------------------------------------------------------
	public int GetMaxLevelX()
	{
		// A huge count stops at the first entry above 1000, so a gap matters. With
		// {10,9999,20,30,40} this returns 1, while GetMaxLevel returns 5.
		return WreckToLevel( 999999 );
	}
	
	//--------------------------------------------------------------------
	protected virtual int[] GetLevelTable()
	{
		return new int[]{ 9999, 9999, 9999, 9999, 9999 };
	}
}
