/*
 * Keeps one save slot's game data in memory: fifteen GameStatus sections plus audio volume,
 * meddler mode and walk speed, stored in a file as a small byte header followed by a bit stream.
 * OpenStatus reads and decodes the file, then broadcasts GameStatusOpend to this object and the
 * configured world objects. CloseStatus broadcasts GameStatusClosed and writes the file back only
 * when something was marked changed. Sections read and write their own bits through delegates
 * handed to them in Awake, and the phase field decides whether those delegates may read or write.
 */
using UnityEngine;

public class GameStatusHolder : MonoBehaviour
{
  /// <summary>
  /// GetSave calls work only in OPEN and SetSave calls only in CLOSE; STANDBY is the idle state
  /// between sessions, and INIT is the default value before Awake runs.
  /// </summary>
  private enum enumStatusHolderPhase
  {
    INIT = 0,
    STANDBY,
    OPEN,
    ACTIVE,
    CLOSE
  }

  [SerializeField]
  private GameObject[] itsGameWorld;

  /// <summary>
  /// Header revision byte from the last load, or -1 when no valid file was read; it is only logged.
  /// </summary>
  private int itsLoadPrefsRevision = -1;

  /// <summary>
  /// Slots 0–14 each have a 4-bit index in the save stream, and the value 15 is reserved as the end
  /// mark, so the array cannot grow past 15 without changing the format.
  /// </summary>
  private GameStatus[] itsGameStatus = new GameStatus[15];

  /// <summary>
  /// Written into byte 2 of every save.
  /// </summary>
  private readonly byte itsPrefsRevision = 1;

  private readonly int itsDefaultAudioVolume = 60;

  private readonly bool itsDefaultMeddlerMode = true;

  private readonly int itsDefaultWalkSpeed = 4;

  /// <summary>
  /// Set by a load until CloseStatus clears it; LoadStatus sets it even when the file is missing,
  /// and MakeEntry refuses to run while it is set.
  /// </summary>
  private bool itsDataAvailFlag;

  /// <summary>
  /// Dirty flag, set by the setters and by sections through SetUpdateMark, and checked by
  /// CloseStatus before saving.
  /// </summary>
  private bool itsDataUpdateFlag;

  private UserDataManager itsUserData;

  private string itsFileName;

  private string itsEntryName;

  private int itsAudioVolume;

  private bool itsMeddlerMode;

  private int itsWalkSpeed;

  private enumStatusHolderPhase itsPhase;

  /// <summary>
  /// Raw file bytes during a load or the save buffer during a write; itsWorkOffset is a bit
  /// position into it, not a byte index.
  /// </summary>
  private byte[] itsWorkData;

  private int itsWorkOffset;

  private void Awake()
  {
    itsUserData = GetComponent<UserDataManager>();
    itsGameStatus[0] = new GameStatusArmament();
    itsGameStatus[1] = new GameStatusNpc();
    itsGameStatus[2] = new GameStatusSortie();
    itsGameStatus[3] = new GameStatusCatalog();
    itsGameStatus[4] = new GameStatusMail();
    itsGameStatus[5] = new GameStatusStrategy();
    itsGameStatus[6] = new GameStatusWeakling();
    itsGameStatus[7] = new GameStatus();
    itsGameStatus[8] = new GameStatus();
    itsGameStatus[9] = new GameStatus();
    itsGameStatus[10] = new GameStatus();
    itsGameStatus[11] = new GameStatus();
    itsGameStatus[12] = new GameStatus();
    itsGameStatus[13] = new GameStatus();
    itsGameStatus[14] = new GameStatus();
    for (int i = 0; i < 15; i++)
    {
      // Each section gets its index, the bit readers, the bit writers and the dirty marker, so
      // sections never touch the buffer directly.
      itsGameStatus[i].Setup(i, GetSaveInt, GetSaveBool, SetSaveInt, SetSaveBool, SetUpdateMark);
    }
    itsPhase = enumStatusHolderPhase.STANDBY;
  }

  /// <summary>
  /// Reads only a file's header to get its entry name, returning an empty string when the file is
  /// missing, shorter than 5 bytes or has a bad header; callers treat empty as a vacant slot. It
  /// also leaves the user data manager pointed at that file.
  /// </summary>
  public string TestEntryName(string theFileName)
  {
    string result = "";
    itsUserData.SetFileName(theFileName);
    itsWorkData = itsUserData.ReadBytes();
    if (itsWorkData != null)
    {
      int dataLength = itsWorkData.Length;
      if (4 < dataLength)
      {
        int nameLength = itsWorkData[3];
        // Header is byte 0 = 255, byte 1 = 0, byte 2 = revision, byte 3 = name length, then the
        // UTF-8 name. For example, length 9 with name length 3 passes because 3 + 6 <= 9, and the
        // name comes from bytes 4–6.
        if (itsWorkData[0] == byte.MaxValue && itsWorkData[1] == 0 && 0 < nameLength && nameLength + 6 <= dataLength)
        {
          byte[] nameBytes = new byte[nameLength];
          for (int i = 0; i < nameLength; i++)
          {
            nameBytes[i] = itsWorkData[4 + i];
          }

          result = System.Text.Encoding.UTF8.GetString(nameBytes);
        }
      }
    }

    return result;
  }

  public void OpenStatus(string theFileName)
  {
    // OPEN must be set before LoadStatus so the sections' bit reads are accepted; the dirty flag
    // is cleared so only later changes cause a save.
    itsPhase = enumStatusHolderPhase.OPEN;
    itsFileName = theFileName;
    itsDataUpdateFlag = false;
    LoadStatus();
    WorldMessage("GameStatusOpend");
    itsPhase = enumStatusHolderPhase.ACTIVE;
  }

  public void CloseStatus()
  {
    // CLOSE is set before the broadcast so listeners and SaveStatus can write bits; the file is
    // written only if data was loaded and marked changed.
    itsPhase = enumStatusHolderPhase.CLOSE;
    WorldMessage("GameStatusClosed");
    if (itsDataAvailFlag && itsDataUpdateFlag)
    {
      SaveStatus();
    }

    itsDataAvailFlag = false;
    itsDataUpdateFlag = false;
    itsFileName = "";
    itsPhase = enumStatusHolderPhase.STANDBY;
  }

  private void WorldMessage(string theMessage)
  {
    // Sends to this object and its children first, then to each world object. DontRequireReceiver
    // avoids errors where no handler exists, and the holder is passed so handlers can fetch their
    // section.
    BroadcastMessage(theMessage, this, SendMessageOptions.DontRequireReceiver);
    if (itsGameWorld != null)
    {
      foreach (GameObject theWorld in itsGameWorld)
      {
        theWorld.BroadcastMessage(theMessage, this, SendMessageOptions.DontRequireReceiver);
      }
    }
  }

  private void SetUpdateMark()
  {
    itsDataUpdateFlag = true;
  }

  private void LoadStatus()
  {
    // Sections are reset first so any section absent from the stream keeps its initial values.
    foreach (GameStatus gameStatus in itsGameStatus)
    {
      gameStatus.InitializeStatus();
    }

    itsDataAvailFlag = false;
    itsUserData.SetFileName(itsFileName);
    itsWorkData = itsUserData.ReadBytes();
    if (itsWorkData != null)
    {
      int dataLength = itsWorkData.Length;
      if (4 < dataLength)
      {
        int nameLength = itsWorkData[3];
        if (itsWorkData[0] == byte.MaxValue && itsWorkData[1] == 0 && 0 < nameLength)
        {
          // Revision is taken once the marker bytes and a nonzero name length check out, even if
          // the length check below then fails.
          itsLoadPrefsRevision = itsWorkData[2];
          if (nameLength + 6 <= dataLength)
          {
            byte[] nameBytes = new byte[nameLength];

            for (int j = 0; j < nameLength; j++)
            {
              nameBytes[j] = itsWorkData[4 + j];
            }

            itsEntryName = System.Text.Encoding.UTF8.GetString(nameBytes);
            itsDataAvailFlag = true;
            // The bit stream starts right after the name; a 3-byte name gives offset (4 + 3) * 8 =
            // 56.
            itsWorkOffset = (4 + nameLength) * 8;
          }
        }
      }
    }

    if (itsDataAvailFlag)
    {
      // Order and widths must match SaveStatus: 7 bits of volume (0–100 fits), 1 bit of meddler
      // mode, and 4 bits of walk speed (0–8 fits).
      itsAudioVolume = GetSaveInt(7);
      itsMeddlerMode = GetSaveBool();
      itsWalkSpeed = GetSaveInt(4);
      try
      {
        // Reads a 4-bit section index and then lets that section read its own bits, until the end
        // mark 15 appears.
        while (true)
        {
          int statusIndex = GetSaveInt(4);
          if (statusIndex == 15)
          {
            break;
          }

          itsGameStatus[statusIndex].LoadStatus();
        }
      }
      catch (System.Exception ex)
      {
        if (Application.isEditor)
        {
          LogHandler.DisplayLog("Loading status failed. " + ex.Message);
        }

        // On any failure all sections return to their initial values while the three settings
        // already read are kept, and the dirty flag forces a rewrite on close.
        foreach (GameStatus gameStatus in itsGameStatus)
        {
          gameStatus.InitializeStatus();
        }

        itsDataUpdateFlag = true;
      }

      LogHandler.DisplayLog("LoadLength " + itsWorkOffset + "(" + itsLoadPrefsRevision + ")");
    }
    else
    {
      // With no usable file, defaults are used and data is still reported available, so a session
      // can run on an empty slot.
      itsEntryName = "ERROR";
      itsLoadPrefsRevision = -1;
      itsAudioVolume = itsDefaultAudioVolume;
      itsMeddlerMode = itsDefaultMeddlerMode;
      itsWalkSpeed = itsDefaultWalkSpeed;
      itsDataAvailFlag = true;
      LogHandler.DisplayLog("Load data not avail.");
    }
  }

  /// <summary>
  /// Reads theSaveLength bits at the cursor and advances it; outside OPEN it logs and returns 0
  /// without moving the cursor.
  /// </summary>
  private int GetSaveInt(int theSaveLength)
  {
    if (itsPhase == enumStatusHolderPhase.OPEN)
    {
      int value = BitArrayUtil.GetInt(itsWorkData, itsWorkOffset, theSaveLength);
      itsWorkOffset += theSaveLength;
      return value;
    }

    LogHandler.DisplayLog("ERR: GetSaveInt at wrong timing.");
    return 0;
  }

  private bool GetSaveBool()
  {
    if (itsPhase == enumStatusHolderPhase.OPEN)
    {
      bool bit = BitArrayUtil.GetBit(itsWorkData, itsWorkOffset);
      itsWorkOffset++;
      return bit;
    }

    LogHandler.DisplayLog("ERR: GetSaveBool at wrong timing.");
    return false;
  }

  private void SaveStatus()
  {
    // Builds a fresh 4096-byte buffer with the header layout LoadStatus expects, then the bit
    // stream, and writes the whole buffer.
    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(itsEntryName);
    int nameLength = bytes.Length;
    itsWorkData = new byte[4096];
    itsWorkData[0] = byte.MaxValue;
    itsWorkData[1] = 0;
    itsWorkData[2] = itsPrefsRevision;
    itsWorkData[3] = (byte)nameLength;
    for (int i = 0; i < nameLength; i++)
    {
      itsWorkData[4 + i] = bytes[i];
    }

    itsWorkOffset = (4 + nameLength) * 8;
    SetSaveInt(itsAudioVolume, 7);
    SetSaveBool(itsMeddlerMode);
    SetSaveInt(itsWalkSpeed, 4);
    for (int j = 0; j < 15; j++)
    {
      SetSaveInt(j, 4);
      // When a section returns false, the cursor moves back over its 4-bit index, so the next
      // index or the end mark is written in its place.
      if (!itsGameStatus[j].SaveStatus())
      {
        itsWorkOffset -= 4;
      }
    }

    SetSaveInt(15, 4);
    LogHandler.DisplayLog("SaveLength " + itsWorkOffset);
    itsUserData.WriteBytes(itsWorkData);
  }

  private void SetSaveInt(int theSaveValue, int theSaveLength)
  {
    // Writes are accepted only in CLOSE; otherwise the value is dropped with a log line.
    if (itsPhase == enumStatusHolderPhase.CLOSE)
    {
      BitArrayUtil.SetInt(itsWorkData, itsWorkOffset, theSaveLength, theSaveValue);
      itsWorkOffset += theSaveLength;
    }
    else
    {
      LogHandler.DisplayLog("ERR: SetSaveInt at wrong timing.");
    }
  }

  private void SetSaveBool(bool theSaveValue)
  {
    if (itsPhase == enumStatusHolderPhase.CLOSE)
    {
      BitArrayUtil.SetBit(itsWorkData, itsWorkOffset, theSaveValue);
      itsWorkOffset++;
    }
    else
    {
      LogHandler.DisplayLog("ERR: SetSaveBool at wrong timing.");
    }
  }

  /// <summary>
  /// Creates a save for theFileName with default settings and fresh sections, but only when no
  /// session is open. CLOSE is set just for the write, and STANDBY is restored after it.
  /// </summary>
  public void MakeEntry(string theFileName, string theEntryName)
  {
    if (!itsDataAvailFlag)
    {
      itsUserData.SetFileName(theFileName);
      itsEntryName = theEntryName;
      itsAudioVolume = itsDefaultAudioVolume;
      itsMeddlerMode = itsDefaultMeddlerMode;
      itsWalkSpeed = itsDefaultWalkSpeed;
      foreach (GameStatus gameStatus in itsGameStatus)
      {
        gameStatus.InitializeStatus();
      }

      itsPhase = enumStatusHolderPhase.CLOSE;
      SaveStatus();
      itsPhase = enumStatusHolderPhase.STANDBY;
    }
  }

  public void SetEntryName(string theEntryName)
  {
    if (itsDataAvailFlag)
    {
      itsEntryName = theEntryName;
      itsDataUpdateFlag = true;
    }
  }

  public string GetEntryName()
  {
    return itsEntryName;
  }

  public bool RefDataAvail()
  {
    return itsDataAvailFlag;
  }

  public void SetAudioVolume(int theValue)
  {
    // Clamped to 0–100 so it fits the 7-bit field.
    itsAudioVolume = Mathf.Clamp(theValue, 0, 100);
    itsDataUpdateFlag = true;
  }

  public int GetAudioVolume()
  {
    return itsAudioVolume;
  }

  public void SetMeddlerMode(bool theValue)
  {
    itsMeddlerMode = theValue;
    itsDataUpdateFlag = true;
  }

  public bool GetMeddlerMode()
  {
    return itsMeddlerMode;
  }

  public void SetWalkSpeed(int theValue)
  {
    // Clamped to 0–8 so it fits the 4-bit field.
    itsWalkSpeed = Mathf.Clamp(theValue, 0, 8);
    itsDataUpdateFlag = true;
  }

  public int GetWalkSpeed()
  {
    return itsWalkSpeed;
  }

  public GameStatusArmament RefArmamentStatus()
  {
    return itsGameStatus[0] as GameStatusArmament;
  }

  public GameStatusNpc RefNpcStatus()
  {
    return itsGameStatus[1] as GameStatusNpc;
  }

  public GameStatusSortie RefSortieStatus()
  {
    return itsGameStatus[2] as GameStatusSortie;
  }

  public GameStatusCatalog RefCatalogStatus()
  {
    return itsGameStatus[3] as GameStatusCatalog;
  }

  public GameStatusMail RefMailStatus()
  {
    return itsGameStatus[4] as GameStatusMail;
  }

  public GameStatusStrategy RefStrategyStatus()
  {
    return itsGameStatus[5] as GameStatusStrategy;
  }

  public GameStatusWeakling RefWeaklingStatus()
  {
    return itsGameStatus[6] as GameStatusWeakling;
  }
}
