/*
 * Keeps a Button's interactable state and the cursor type of an optional MouseClickReceiver on the
 * same object in step. An enabled button uses itsOnCursor and a disabled one uses itsOffCursor.
 * Lookup is lazy, so SetInteractable works even before Awake; Awake then skips its own initial
 * cursor sync.
 */
using UnityEngine;
using UnityEngine.UI;
public class UiButtonSwitcher : MonoBehaviour {
    [SerializeField]
    private int itsOnCursor;
    [SerializeField]
    private int itsOffCursor;
    private Button itsButton;
    private MouseClickReceiver itsMouseClickReceiver;
    private void Awake() {
        if (!itsButton) {
            Setup();
            if (itsMouseClickReceiver) {
                itsMouseClickReceiver.SetTargetType(itsButton.interactable ? itsOnCursor : itsOffCursor);
            }
        }
    }
    public void SetInteractable(bool theValue) {
        if (!itsButton) {
            Setup();
        }
        itsButton.interactable = theValue;
        if (itsMouseClickReceiver) {
            itsMouseClickReceiver.SetTargetType(theValue ? itsOnCursor : itsOffCursor);
        }
    }
    public void Setup() {
        itsButton = GetComponent<Button>();
        itsMouseClickReceiver = GetComponent<MouseClickReceiver>();
    }
}
