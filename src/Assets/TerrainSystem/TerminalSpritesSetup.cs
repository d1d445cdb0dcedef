/*
 * Gives every Image under this object, inactive ones included, the log frame sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class TerminalSpritesSetup : MonoBehaviour
{
    public void Setup()
    {
        foreach (Image theImage in GetComponentsInChildren<Image>(true))
        {
            theImage.sprite = GameSpriteProvider1.GetLogFrame();
        }
    }
}
