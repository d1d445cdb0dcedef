/*
 * Base for the slot menu and session components: it maps save slot 0–8 to its file name and keeps
 * the chosen slot in a static field together with its PlayerPrefs key.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerEntryManager : MonoBehaviour
{
    /// <summary>
    /// -1 means no slot is chosen yet; being static, it survives scene loads.
    /// </summary>
    protected static int itsCurrentEntry = -1;
    protected readonly string itsPrefsKey = "UserPrefs_CurrentEntry";

    protected GameStatusHolder itsStatusHolder;

    private static readonly string[] itsFileNameTable = new string[9]
    {
        "GameStatus1", "GameStatus2", "GameStatus3", "GameStatus4", "GameStatus5", "GameStatus6", "GameStatus7", "GameStatus8", "GameStatus9"
    };

    private void Awake()
    {
        itsStatusHolder = GetComponent<GameStatusHolder>();
    }

    protected string GetFileName()
    {
        return itsFileNameTable[itsCurrentEntry];
    }

    protected string GetFileName(int theIndex)
    {
        return itsFileNameTable[theIndex];
    }
}
