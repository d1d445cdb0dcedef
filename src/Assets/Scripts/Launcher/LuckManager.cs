/*
 * Stores an external luck value. Each set calls a hook that subclasses override to broadcast
 * SetLuckLevel down this object's hierarchy.
 */
using UnityEngine;

public class LuckManager : MonoBehaviour
{
  protected int itsExternalLuck;

  public void SetExternalLuck(int theValue)
  {
    itsExternalLuck = theValue;
    LuckLevelUpdate();
  }

  protected virtual void LuckLevelUpdate() {}

  protected void LuckMessage(int theLuckLevel)
  {
    BroadcastMessage("SetLuckLevel", theLuckLevel, SendMessageOptions.DontRequireReceiver);
  }
}
