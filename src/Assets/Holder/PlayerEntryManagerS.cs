/*
 * Opens and closes the session for the selected save slot, reading the stored slot from
 * PlayerPrefs when none is set yet.
 */
using UnityEngine;

public class PlayerEntryManagerS : PlayerEntryManager
{
    public void OpenGame()
    {
        if (itsCurrentEntry < 0)
        {
            itsCurrentEntry = PlayerPrefs.GetInt(itsPrefsKey, 0);
        }

        itsStatusHolder.OpenStatus(GetFileName());
    }

    public void CloseGame()
    {
        itsStatusHolder.CloseStatus();
    }
}
