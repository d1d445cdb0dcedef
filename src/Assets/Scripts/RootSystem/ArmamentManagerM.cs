/*
 * Applies armament progress when the game status opens. It reports rig and weapon level-ups by
 * mail, then, 0.05 s later, folds collected wrecks into next levels and advances the rig level.
 */
using UnityEngine;

public class ArmamentManagerM : ArmamentManager
{
	[SerializeField] MailManager itsMailManager;
	[SerializeField] EnemyCatalogManager itsEnemyCatalogManager;

	SortieManagerM itsSortieManager;

    protected override void ArmamentOpen() 
    { 
		itsSortieManager = GetComponent<SortieManagerM>();

		// Sends mail 221 for RIG10 and 222 for RIG13; other rig levels send nothing.
		if(itsGameStatus.RigLevelUp()) {
			switch(itsGameStatus.GetRigLevel()) {
			case GameStatusArmament.enumArmamentRigLevel.RIG10:
				itsMailManager.SendMail(221); break;
			case GameStatusArmament.enumArmamentRigLevel.RIG13:
				itsMailManager.SendMail(222); break;
			}
		}
		// Covers IDs 1 to 99. A weapon reaching level 1 sends mail with its own ID, and higher
		// levels send its ID plus 100, so arm 7 at level 3 sends 107.
		for(int i = 1; i < 100; i++) {
			if(itsGameStatus.LevelUp(i)) {
				int theLevel = itsGameStatus.GetCurrentLevel(i);
				itsMailManager.SendMail(theLevel == 1 ? i : i + 100);
				LogHandler.DisplayLog("Level Up " + i.ToString() + " to " + theLevel.ToString());
			}
		}
		// Invoke finds the method by name, so this string must match CheckArmament.
		Invoke("CheckArmament", 0.05f);
	}
	void CheckArmament()
	{
		// Reads the first 10 entries and stops at the first ID of zero or less, so a list with no
		// such ID must hold at least 10 entries. theNumber is the count before that stop: {4, 9,
		// 0, ...} gives 2, and all positive gives 10.
		if(itsCollectWrecks != null) {
			int theID;
			int theNumber = 10;
			for(int i = 0; i < 10; i++) {
				theID = itsCollectWrecks[i];
				if(0 < theID) {
					ArmamentAction theArmamentAction = itsArmamentStore.GetArmamentAction(theID);
					if(theArmamentAction) {
						// AddWreck's result goes through the arm's WreckToLevel and is stored as
						// the next level, not the current one.
						itsGameStatus.SetNextLevel(theID, theArmamentAction.WreckToLevel(itsGameStatus.AddWreck(theID)));
						if(theID == GlobalData.BossId) itsSortieManager.BossWreck();
					} else LogHandler.DisplayLog("ERR: Invalid wreck " + theID.ToString());
					// The catalog is told about every positive ID, even one with no
					// ArmamentAction.
					itsEnemyCatalogManager.WreckInfo(theID);
				} else {
					theNumber = i;
					break;
				}
			}
			LogHandler.DisplayLog("WreckCount " + theNumber.ToString());
			itsSortieManager.CountAreaWreck(theNumber);
			// Cleared so the same wrecks are not counted again on the next check.
			itsCollectWrecks = null;
		}
		// Any wreck at all moves INIT to RIG10, and a long level above 5 moves RIG10 to RIG13.
		// Only the next rig level is set here.
		switch(itsGameStatus.GetRigLevel()) {
		case GameStatusArmament.enumArmamentRigLevel.INIT:
			if(0 < GetTotalWreck()) itsGameStatus.SetNextRigLevel(GameStatusArmament.enumArmamentRigLevel.RIG10);
			break;
		case GameStatusArmament.enumArmamentRigLevel.RIG10:
			if(5 < SortieManager.RefLongLevel()) itsGameStatus.SetNextRigLevel(GameStatusArmament.enumArmamentRigLevel.RIG13);
			break;
		}
	}
	public int GetTotalWreck()
	{
		int theCount = 0;
		for(int i = 1; i < 100; i++) theCount += itsGameStatus.GetWreckCount(i);
		return theCount;
	}
	public int RefOccurrence(int theIndex)
	{
		return itsGameStatus.GetOccurrence(theIndex);
	}
	public GameObject GetArmament(int theIndex)
	{
		return itsArmamentStore.GetArmament(theIndex);
	}
	public ArmamentAction GetArmamentAction(int theIndex)
	{
		return itsArmamentStore.GetArmamentAction(theIndex);
	}
	public int RefEquippedArm(int theIndex) 
	{
		return itsGameStatus.GetEquippedArm(theIndex);
	}
	public void SetEquippedArm(int theIndex, int theValue)
	{
		itsGameStatus.SetEquippedArm(theIndex, theValue);
	}
	public int RefCurrentLevel(int theIndex)
	{
		return itsGameStatus.GetCurrentLevel(theIndex);
	}
	public int RefNextLevel(int theIndex)
	{
		return itsGameStatus.GetNextLevel(theIndex);
	}
	public void ForceLevel(int theArmId, int theLevel)
	{
		ArmamentAction theArmamentAction = itsArmamentStore.GetArmamentAction(theArmId);
		// The requested level is capped at the arm's maximum level.
		if(theArmamentAction) itsGameStatus.SetNextLevel(theArmId, Mathf.Min(theLevel, theArmamentAction.GetMaxLevel()));
		else LogHandler.DisplayLog("ERR: ForceLevel failed. " + theArmId.ToString() + " " + theLevel.ToString());
	}
	public int RefRigCount()
	{
		return itsGameStatus.GetRigCount();
	}
	public int RefWreckCount(int theIndex)
	{
		return itsGameStatus.GetWreckCount(theIndex);
	}
}
