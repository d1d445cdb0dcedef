/*
 * Keeps a Toggle's interactable state and the cursor type of its MouseClickReceiver in step. The
 * receiver is taken from the toggle itself or, failing that, from its Background child. SetIsOn
 * changes the state without firing onValueChanged.
 */
using UnityEngine;
using UnityEngine.UI;
public class UiToggleSwitcher : MonoBehaviour {
    [SerializeField]
    private int itsOnCursor;
    [SerializeField]
    private int itsOffCursor;
    private Toggle itsToggle;
    private MouseClickReceiver itsMouseClickReceiver;
    private void Awake() {
        if (!itsToggle) {
            Setup();
            if (itsMouseClickReceiver) {
                itsMouseClickReceiver.SetTargetType(itsToggle.interactable ? itsOnCursor : itsOffCursor);
            }
        }
    }
    public void SetInteractable(bool theValue) {
        if (!itsToggle) {
            Setup();
        }
        itsToggle.interactable = theValue;
        if (itsMouseClickReceiver) {
            itsMouseClickReceiver.SetTargetType(theValue ? itsOnCursor : itsOffCursor);
        }
    }
    public void SetIsOn(bool theValue) {
        if (!itsToggle) {
            Setup();
        }
        itsToggle.SetIsOnWithoutNotify(theValue);
    }
    /// <summary>
    /// Reads itsToggle without the lazy Setup, so Awake or another method must have run first.
    /// </summary>
    public bool RefIsOn() {
        return itsToggle.isOn;
    }
    public void Setup() {
        itsToggle = GetComponent<Toggle>();
        itsMouseClickReceiver = transform.GetComponent<MouseClickReceiver>();
        // Falls back to the Background child when the toggle object itself has no receiver.
        if (!itsMouseClickReceiver) {
            itsMouseClickReceiver = transform.Find("Background").GetComponent<MouseClickReceiver>();
        }
    }
}
