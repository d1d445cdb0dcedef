/*
 * Broadcasts the external luck value unchanged as the luck level.
 */
using UnityEngine;

public class LuckManagerE : LuckManager
{
  protected override void LuckLevelUpdate()
  {
    LuckMessage(itsExternalLuck);
  }
}
