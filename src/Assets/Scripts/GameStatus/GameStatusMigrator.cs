/*
 * Copies a save from older PlayerPrefs entries into the current status objects of a
 * GameStatusHolder. Each old entry is a string of whitespace-separated integers stored under
 * "UserPrefs_", the slot number plus one, an underscore and a short key. A local function parses
 * one entry into a shared array, which is then length-checked and mapped field by field into the
 * option, armament, NPC, sortie, catalog, mail, strategy and weakling statuses. Order matters
 * twice: armament appearances load before equipped slots, which are looked up through them, and
 * the sortie short level is set before the current area it bounds.
 */
using System;
using UnityEngine;

public class GameStatusMigrator : MonoBehaviour
{
    private readonly string itsPrefsKeyHeader = "UserPrefs_";

    public string TestOldStatus(int theIndex)
    {
        // Returns the old slot's entry name, or an empty string when that slot has no old save.
        return PlayerPrefs.GetString(itsPrefsKeyHeader + (theIndex + 1).ToString("D1") + "_EntryName", "");
    }

    public void LoadOldStatus(GameStatusHolder theStatusHolder, int theIndex)
    {
        string thePrefsKeyMain = itsPrefsKeyHeader + (theIndex + 1).ToString("D1") + "_";
        int[] theOldPrefs;

        // Sets the captured theOldPrefs to null when the key is missing or blank or when any token
        // fails int.Parse; otherwise it holds one int per token, which is why every block below
        // checks for null and length before indexing.
        void GetOldPrefs(string theKey)
        {
            string thePrefs = PlayerPrefs.GetString(thePrefsKeyMain + theKey, "");
            if (string.IsNullOrWhiteSpace(thePrefs))
            {
                theOldPrefs = null;
            }
            else
            {
                string [] theStrPrefs = thePrefs.Split();
                try
                {
                    int theSize = theStrPrefs.Length;
                    theOldPrefs = new int[theSize];
                    for (int j = 0; j < theSize; j++)
                    {
                        theOldPrefs[j] = int.Parse(theStrPrefs[j]);
                    }
                }
                catch (Exception)
                {
                    theOldPrefs = null;
                }
            }
        }

        // GameStatusOption
        GetOldPrefs("99B00");
        if (theOldPrefs != null && 2 <= theOldPrefs.Length)
        {
            int theAudioVolume = theOldPrefs[0];
            // Two old volume encodings are handled. Values of 1000 or more are linear, so 1500
            // gives 50. Smaller values go through log base 101 of v+1, times 100, so 0 gives 0, 10
            // gives about 52 and 100 gives 100.
            if (1000 <= theAudioVolume)
            {
                theStatusHolder.SetAudioVolume((theAudioVolume - 1000) / 10);
            }
            else
            {
                theStatusHolder.SetAudioVolume(Mathf.RoundToInt(Mathf.Log(theAudioVolume + 1, 101) * 100));
            }
            theStatusHolder.SetMeddlerMode(0 < theOldPrefs[1]);
        }
        GetOldPrefs("99B01");
        if (theOldPrefs != null && 1 <= theOldPrefs.Length)
        {
            theStatusHolder.SetWalkSpeed(theOldPrefs[0] - 1);
        }

        // GameStatusArmament
        GameStatusArmament theArmamentStatus = theStatusHolder.RefArmamentStatus();
        GetOldPrefs("01A00");
        if (theOldPrefs != null && 100 <= theOldPrefs.Length)
        {
            for (int i = 0; i < 100; i++)
            {
                // A zero ends the old list, and AddOccurrence drops any duplicates.
                if (theOldPrefs[i] == 0)
                {
                    break;
                }
                theArmamentStatus.AddOccurrence(theOldPrefs[i]);
            }
        }
        GetOldPrefs("01A01");
        if (theOldPrefs != null && 2 <= theOldPrefs.Length)
        {
            // The old array holds the next rig level first and the current one second; both are
            // cast without a range check.
            GameStatusArmament.enumArmamentRigLevel theCurrentRigLevel = (GameStatusArmament.enumArmamentRigLevel)(theOldPrefs[1]);
            GameStatusArmament.enumArmamentRigLevel theNextRigLevel = (GameStatusArmament.enumArmamentRigLevel)(theOldPrefs[0]);
            theArmamentStatus.SetRigLevel(theCurrentRigLevel, theNextRigLevel);
        }
        GetOldPrefs("01B00");
        if (theOldPrefs != null && 9 <= theOldPrefs.Length)
        {
            // Old equip values are positions in the appearance list migrated above, turned into
            // armament IDs through GetOccurrence; at most 12 values are read, going into slots
            // 1–12.
            int theOldEquipBoundary = Mathf.Min(theOldPrefs.Length, 12);
            for (int i = 0; i < theOldEquipBoundary; i++)
            {
                theArmamentStatus.SetEquippedArm(i + 1, theArmamentStatus.GetOccurrence(theOldPrefs[i]));
            }
        }
        for (int i = 1; i < 100; i++) // DefaultArmはINITのまま
        {
            GetOldPrefs("04A" + i.ToString("D2"));
            // Old per-armament entries hold current level, wreck count and next level, in that
            // order, and migrate only when the wreck count is positive; SetWreckCount then drops
            // any count above its cap.
            if (theOldPrefs != null && 3 <= theOldPrefs.Length && 0 < theOldPrefs[1])
            {
                theArmamentStatus.SetLevel(i, theOldPrefs[0], theOldPrefs[2]);
                theArmamentStatus.SetWreckCount(i, theOldPrefs[1]);
            }
        }

        // GameStatusNpc
        GameStatusNpc theNpcStatus = theStatusHolder.RefNpcStatus();
        // Keys 05A02 to 05A06 map to NPC indexes 0 to 4, each carrying only an encounter count,
        // which SetEncounter clamps to 0–1000.
        GetOldPrefs("05A02");
        if (theOldPrefs != null && 1 <= theOldPrefs.Length)
        {
            theNpcStatus.SetEncounter(0, theOldPrefs[0]);
        }
        GetOldPrefs("05A03");
        if (theOldPrefs != null && 1 <= theOldPrefs.Length)
        {
            theNpcStatus.SetEncounter(1, theOldPrefs[0]);
        }
        GetOldPrefs("05A04");
        if (theOldPrefs != null && 1 <= theOldPrefs.Length)
        {
            theNpcStatus.SetEncounter(2, theOldPrefs[0]);
        }
        GetOldPrefs("05A05");
        if (theOldPrefs != null && 1 <= theOldPrefs.Length)
        {
            theNpcStatus.SetEncounter(3, theOldPrefs[0]);
        }
        GetOldPrefs("05A06");
        if (theOldPrefs != null && 1 <= theOldPrefs.Length)
        {
            theNpcStatus.SetEncounter(4, theOldPrefs[0]);
        }
        GetOldPrefs("05A99");
        if (theOldPrefs != null && 2 <= theOldPrefs.Length)
        {
            // Option 1 is the old second value minus one, floored at 0, so 3 gives 2 and 0 gives
            // 0; the setters clamp both options to 0–255.
            theNpcStatus.SetOption1(4, Mathf.Max(theOldPrefs[1] - 1, 0));
            theNpcStatus.SetOption2(4, theOldPrefs[0]);
        }
        GetOldPrefs("05A07");
        if (theOldPrefs != null && 4 <= theOldPrefs.Length)
        {
            theNpcStatus.SetEncounter(5, theOldPrefs[0]);
            theNpcStatus.SetOption1(5, theOldPrefs[3]);
            theNpcStatus.SetOption2(5, theOldPrefs[2] + 12);
        }
        GetOldPrefs("05A08");
        if (theOldPrefs != null && 3 <= theOldPrefs.Length)
        {
            theNpcStatus.SetEncounter(6, theOldPrefs[0]);
            theNpcStatus.SetOption1(6, theOldPrefs[2]);
        }

        // GameStatusSortie
        GameStatusSortie theSortieStatus = theStatusHolder.RefSortieStatus();
        GetOldPrefs("00A00");
        if (theOldPrefs != null && 4 <= theOldPrefs.Length)
        {
            // The short level goes first because SetCurrentArea clamps the area to it (at most 9);
            // the same old area also becomes the last area.
            theSortieStatus.SetShortLevel(theOldPrefs[0]);
            theSortieStatus.SetCurrentArea(theOldPrefs[1]);
            theSortieStatus.SetLastArea(theOldPrefs[1]);
            theSortieStatus.SetAreaWreck(theOldPrefs[2]);
            theSortieStatus.SetClearCount(theOldPrefs[3]);
        }
        GetOldPrefs("00A01");
        if (theOldPrefs != null && 2 <= theOldPrefs.Length)
        {
            theSortieStatus.SetTotalSortie(theOldPrefs[0]);
            int theResult = theOldPrefs[1];
            // The old value is a signed streak: 4 becomes result 1 with streak 4, -3 becomes
            // result 2 with streak 3, and zero clears both.
            if (0 < theResult)
            {
                theSortieStatus.SetLastResult(1);
                theSortieStatus.SetConsecutiveResult(theOldPrefs[1]);
            }
            else if (theResult < 0)
            {
                theSortieStatus.SetLastResult(2);
                theSortieStatus.SetConsecutiveResult(-theOldPrefs[1]);
            }
            else
            {
                theSortieStatus.SetLastResult(0);
                theSortieStatus.SetConsecutiveResult(0);
            }
        }

        // GameStatusCatalog
        GameStatusCatalog theCatalogStatus = theStatusHolder.RefCatalogStatus();
        GetOldPrefs("03A00");
        if (theOldPrefs != null && 100 <= theOldPrefs.Length)
        {
            for (int i = 0; i < 100; i++)
            {
                if (theOldPrefs[i] == 0)
                {
                    break;
                }
                theCatalogStatus.AddOccurrence(theOldPrefs[i]);
            }
        }

        // GameStatusMail
        GameStatusMail theMailStatus = theStatusHolder.RefMailStatus();
        GetOldPrefs("02A00");
        if (theOldPrefs != null && 1000 <= theOldPrefs.Length)
        {
            // Clearing removes the seeded initial entries, so the log holds only migrated mail,
            // all added as read.
            theMailStatus.ClearMailLog();
            for (int i = 0; i < 1000; i++)
            {
                if (theOldPrefs[i] == 0)
                {
                    break;
                }
                LogHandler.DisplayLog("Mail " + theOldPrefs[i]);
                int theMailId = theOldPrefs[i];
                // For example, 223 is added as 224, 225 as 222, 211–217 are skipped, and any other
                // ID is copied unchanged.
                switch (theMailId)
                {
                    // 適切にシフトすれば無視
                    case 211:
                    case 212:
                    case 213:
                    case 214:
                    case 215:
                    case 216:
                    case 217:
                        break;

                    // 1id分シフト
                    case 222:
                    case 223:
                    case 224:
                        theMailStatus.AddMailLog(theOldPrefs[i] + 1, false);
                        break;

                    case 225: // 移行後の222:一時軍開始
                        theMailStatus.AddMailLog(222, false);
                        break;

                    // 変更なし
                    default:
                        theMailStatus.AddMailLog(theOldPrefs[i], false);
                        break;
                }
            }
        }

        // GameStatusStrategy
        GameStatusStrategy theStrategyStatus = theStatusHolder.RefStrategyStatus();
        GetOldPrefs("06A00");
        if (theOldPrefs != null && 2 <= theOldPrefs.Length)
        {
            // Only the second old value is used, and it is stored unclamped.
            theStrategyStatus.SetStrategyLevel(theOldPrefs[1]);
        }

        // GameStatusWeakling
        GameStatusWeakling theWeaklingStatus = theStatusHolder.RefWeaklingStatus();
        GetOldPrefs("06A01");
        if (theOldPrefs != null && 3 <= theOldPrefs.Length)
        {
            // The first and third old values become level and count, without limits.
            theWeaklingStatus.SetAll(theOldPrefs[0], theOldPrefs[2]);
        }
    }
}
