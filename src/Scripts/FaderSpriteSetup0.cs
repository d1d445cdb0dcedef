/*
 * Puts the plane sprite on this Image at wake, then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class FaderSpriteSetup0 : MonoBehaviour {
    private void Awake() {
        GetComponent<Image>().sprite = GameSpriteProvider0.GetPlane();
        Destroy(this);
    }
}
