/*
 * Puts the initial-help sprite on this Image but keeps it hidden; ShowMessage reveals it, and
 * DeleteMessage destroys the whole GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class InitialHelpAction : MonoBehaviour
{
    void Awake ()
    {
        var itsImage = GetComponent<Image>();
        itsImage.sprite = GameSpriteProvider0.GetInitialHelp();
        itsImage.enabled = false;
    }

    public void ShowMessage ()
    {
        GetComponent<Image>().enabled = true;
    }

    public void DeleteMessage ()
    {
        Destroy(gameObject);
    }
}
