using UnityEngine;
public class WeaklingHelper : MonoBehaviour
{
    /// <summary>
    /// Holds the unique references.
    /// </summary>
    [SerializeField]
    private ArmamentManagerM itsArmamentManager;
    /// <summary>
    /// Holds the unique references.
    /// </summary>
    [SerializeField]
    private SortieManager itsSortieManager;
    /// <summary>
    /// Holds the game status used by this class.
    /// </summary>
    private GameStatusWeakling itsGameStatus;
    // Gains access to the game status.
    private void GameStatusOpend(GameStatusHolder theStatusHolder)
    {
        // Every other member reads itsGameStatus, so none of them may run before this has been
        // called.
        itsGameStatus = theStatusHolder.RefWeaklingStatus();
    }
    /// <summary>
    /// Tests the preconditions,  and turns the helper on prepares the help if appropriate.
    /// </summary>
    /// <returns> true if the help is prepared, otherwise false </returns>
    public bool TestWeaklingOn()
    {
        bool hasChanges = false;
        int helpLevel = RefWeaklingLevel();
        // Help is only prepared when none is pending; a pending level is never replaced here.
        if (helpLevel == 0)
        {
            int longLevel = SortieManager.RefLongLevel();
            int totalSortie = itsSortieManager.RefTotalSortie();
            // A long level of 0, or of 10 or more, prepares no help at all.
            if (0 < longLevel && longLevel < 10) // Help is disables after ten long sorties in a row
            {
                // Branches run from the lowest level up and the first match wins. With long level
                // 1, 350 sorties and armament 26 at next level 1, level 1 is chosen even though
                // level 5 would also match.
                if (longLevel < 2 && 19 < totalSortie  //Test level 1
                    && (RefNextArmLevel(26) < 2 || RefNextArmLevel(33) < 2))
                {
                    //Training missiles, extra fuel tank
                    helpLevel = 1;
                }
                else if (longLevel < 3 && 59 < totalSortie //Test level 2
                    && (RefNextArmLevel(31) < 2 || RefNextArmLevel(43) < 2))
                {
                    //Pulse howitzer recoil recovery, extra lift capacity
                    helpLevel = 2;
                }
                else if (longLevel < 4 && 99 < totalSortie // Test level 3
                    && (RefNextArmLevel(46) < 2 || RefNextArmLevel(53) < 1 || RefNextArmLevel(63) < 2))
                {
                    //Mortar attack, metallic armor, monotube suspension 
                    helpLevel = 3;
                }
                else if (longLevel < 7 && 199 < totalSortie // Test level 4
                    && (RefNextArmLevel(14) < 2 || RefNextArmLevel(58) < 2 || RefNextArmLevel(84) < 2))
                {
                    // Chainsaw secops, snapper flare, advanced computer
                    helpLevel = 4;
                }
                else if (299 < totalSortie // Test level 5
                    && (RefNextArmLevel(17) < 2 || RefNextArmLevel(30) < 2 || RefNextArmLevel(80) < 2))
                {
                    // Tesla charge, super snapper flare, jam periscope
                    helpLevel = 5;
                }
                if(0 < helpLevel)
                {
                    LogHandler.DisplayLog("Weakling " + helpLevel);
                    // This only stores the level; the armaments change in AcceptWeakling.
                    itsGameStatus.SetWeaklingLevel(helpLevel);
                    hasChanges = true;
                }
            }
        }
        return hasChanges;
    }
    /// <summary>
    /// Tests the preconditions, turns the helper off and sets the armament levels back if appropriate.
    //  Call this method after every successful extraction.
    /// </summary>
    /// <returns>true the help is canceled, otherwise false</returns>
    public bool TestWeaklingOff()
    {
        // Gets the current level of the joint armament.
        int RefArmLevel(int theArmamentId)
        {
            return itsArmamentManager.RefCurrentLevel(theArmamentId);
        }
        bool hasChanges = false;
        int helpLevel = RefWeaklingLevel();
        if (0 < helpLevel)
        {
            int longLevel = SortieManager.RefLongLevel();
            switch (helpLevel)
            {
                case 1:
                    // Each case clears its level once the long level passes that level's bound
                    // from TestWeaklingOn, or once all of its armaments have reached their forced
                    // levels. Level 4, for example, clears at a long level of 7.
                    if (1 < longLevel || (1 < RefArmLevel(26) && 1 < RefArmLevel(33)))
                    {
                        helpLevel = 0;
                    }
                    break;
                case 2:
                    if (2 < longLevel  || (1 < RefArmLevel(31) && 1 < RefArmLevel(43)))
                    {
                        helpLevel = 0;
                    }
                    break;
                case 3:
                    if (3 < longLevel || (1 < RefArmLevel(46)  && 0 < RefArmLevel(53) && 1 < RefArmLevel(63)))
                    {
                        helpLevel = 0;
                    }
                    break;
                case 4:
                    if (6 < longLevel || (1 < RefArmLevel(14) && 1 < RefArmLevel(58) && 1 < RefArmLevel(84)))
                    {
                        helpLevel = 0;
                    }
                    break;
                case 5:
                    if (9 < longLevel || (1 < RefArmLevel(17) && 1 < RefArmLevel(30) && 1 < RefArmLevel(80)))
                    {
                        helpLevel = 0;
                    }
                    break;
            }
            // A stored level outside 1 to 5 matches no case and is never cleared here.
            if (helpLevel == 0)
            {
                LogHandler.DisplayLog("Weakling 0");
                itsGameStatus.SetWeaklingLevel(helpLevel);
                hasChanges = true;
            }
        }
        return hasChanges;
    }
    /// <summary>
    /// Cancels the prepared help.
    /// </summary>
    public void CancelWeakling()
    {
        // Cancelling does not increase the count of accepted helps.
        if(0 < RefWeaklingLevel())
        {
            itsGameStatus.SetWeaklingLevel(0);
        }
    }
    /// <summary>
    /// Accepts the prepared help.
    /// </summary>
    public void AcceptWeakling()
    {
        // Actually accepts the help.
        void AcceptLevel1()
        {
            itsArmamentManager.ForceLevel(26, 2);  // Training missiles
            itsArmamentManager.ForceLevel(33, 2);  // Extra fuel tank
        }
        void AcceptLevel2()
        {
            itsArmamentManager.ForceLevel(31, 2);  // Pulse howitzer recoil recovery
            itsArmamentManager.ForceLevel(43, 2);  // Extra lift capacity
        }
        void AcceptLevel3()
        {
            itsArmamentManager.ForceLevel(46, 2);  // Mortar attack
            itsArmamentManager.ForceLevel(53, 1);  // Metallic armor
            itsArmamentManager.ForceLevel(63, 2);  // Monotube suspension 
        }
        void AcceptLevel4()
        {
            itsArmamentManager.ForceLevel(14, 2);  // Chainsaw secops
            itsArmamentManager.ForceLevel(58, 2);  // Snapper flare
            itsArmamentManager.ForceLevel(84, 2);  // Advanced computer

        }
        void AcceptLevel5()
        {
            itsArmamentManager.ForceLevel(17, 2);  // Tesla charge
            itsArmamentManager.ForceLevel(30, 2);  // Super snapper flare
            itsArmamentManager.ForceLevel(80, 2);  // Jam periscope
        }
        // Run
        int helpLevel = RefWeaklingLevel();        // Gets the level
        if (0 < helpLevel)
        {
            LogHandler.DisplayLog("AcceptHelp " +  helpLevel);
            // Levels are cumulative, so level 3 forces the armaments of levels 1, 2 and 3. A level
            // outside 1 to 5 forces nothing but is still counted and cleared.
            switch (helpLevel)
            {
                case 1:
                    AcceptLevel1();
                    break;
                case 2:
                    AcceptLevel1();
                    AcceptLevel2();
                    
                    break;
                case 3:
                    AcceptLevel1();
                    AcceptLevel2();
                    AcceptLevel3();
                    break;
                case 4:
                    AcceptLevel1();
                    AcceptLevel2();
                    AcceptLevel3();
                    AcceptLevel4();
                    break;
                case 5:
                    AcceptLevel1();
                    AcceptLevel2();
                    AcceptLevel3();
                    AcceptLevel4();
                    AcceptLevel5();
                    break;
            }
            // The count rises by one per acceptance, whatever the level. Clearing the level
            // afterwards lets TestWeaklingOn prepare help again.
            itsGameStatus.CountWeakling();
            itsGameStatus.SetWeaklingLevel(0);
        }
    }
    /// <summary>
    /// Gets the currently prepared weakling help level.
    /// </summary>
    public int RefWeaklingLevel()
    {
        return itsGameStatus.GetWeaklingLevel();
    }
    /// <summary>
    /// Gets the number of helps accepted.
    /// </summary>
    public int RefWeaklingCount()
    {
        return itsGameStatus.GetWeaklingCount();
    }
    /// <summary>
    /// Requests the next level of a certain armament.
    /// </summary>
    /// <param name="theArmamentId">the id of the armament to be checked</param>
    /// <returns>the next level of the armament</returns>
    private int RefNextArmLevel(int theArmamentId)
    {
        return itsArmamentManager.RefNextLevel(theArmamentId);
    }
}
