/*
 * Base for managers that own the armament store and the armament section of the game status. Awake
 * creates the store from its prefab. GameStatusOpend fetches itsGameStatus before ArmamentOpen
 * runs, so subclasses can use it there; GameStatusClosed calls ArmamentClose.
 */
using UnityEngine;

public class ArmamentManager : MonoBehaviour
{
	[SerializeField] GameObject itsArmamentStorePrefab;

	protected ArmamentStore itsArmamentStore;
	protected GameStatusArmament itsGameStatus;

	/// <summary>
	/// Static, so the wreck IDs held here are shared by every manager instance.
	/// </summary>
	protected static int[]  itsCollectWrecks;

	protected const GameStatusArmament.enumArmamentRigLevel itsRigLevel00 = GameStatusArmament.enumArmamentRigLevel.INIT;
	protected const GameStatusArmament.enumArmamentRigLevel itsRigLevel10 = GameStatusArmament.enumArmamentRigLevel.RIG10;
	protected const GameStatusArmament.enumArmamentRigLevel itsRigLevel13 = GameStatusArmament.enumArmamentRigLevel.RIG13;

	void Awake()
	{
		itsArmamentStore = Instantiate(itsArmamentStorePrefab).GetComponent<ArmamentStore>();
	} 
	void GameStatusOpend(GameStatusHolder theStatusHolder)
	{
		itsGameStatus = theStatusHolder.RefArmamentStatus();
		ArmamentOpen();
	}
	void GameStatusClosed()
	{
		ArmamentClose();
	}	
	protected virtual void ArmamentOpen()
	{ 
	}
	protected virtual void ArmamentClose()
	{ 
	}
}
