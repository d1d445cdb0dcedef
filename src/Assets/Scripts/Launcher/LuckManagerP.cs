/*
 * Adds a static internal luck, shared by all instances, to the external value and broadcasts the
 * sum on SetExternalLuck or ArmamentReady; for example 2 + 3 gives 5.
 */
using UnityEngine;

public class LuckManagerP : LuckManager
{
  private static int itsInternalLuck;
  private static int itsTotalLuck;

  private void ArmamentReady()
  {
    LuckLevelUpdate();
  }

  protected override void LuckLevelUpdate()
  {
    itsTotalLuck = itsInternalLuck + itsExternalLuck;
  
    LuckMessage(itsTotalLuck);
  }

  public static void SetInternalLuck(int theValue)
  {
    // The new value takes effect only at the next LuckLevelUpdate.
    itsInternalLuck = theValue;   
  }

  public static int GetLuckLevel()
  {
    return itsTotalLuck;
  }
}
