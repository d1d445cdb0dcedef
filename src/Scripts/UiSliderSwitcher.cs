/*
 * Keeps a Slider's interactable state and the cursor type of the MouseClickReceiver on its handle
 * in step. SetValue moves the slider without firing onValueChanged, so code can show a stored
 * value without running the change handler.
 */
using UnityEngine;
using UnityEngine.UI;
public class UiSliderSwitcher : MonoBehaviour {
    public int itsOnCursor;
    public int itsOffCursor;
    private Slider itsSlider;
    private MouseClickReceiver itsMouseClickReceiver;
    private void Awake() {
        if (!itsSlider) {
            Setup();
            if (itsMouseClickReceiver) {
                itsMouseClickReceiver.SetTargetType(itsSlider.interactable ? itsOnCursor : itsOffCursor);
            }
        }
    }
    public void SetInteractable(bool theValue) {
        if (!itsSlider) {
            Setup();
        }
        itsSlider.interactable = theValue;
        if (itsMouseClickReceiver) {
            itsMouseClickReceiver.SetTargetType(theValue ? itsOnCursor : itsOffCursor);
        }
    }
    public void SetValue(float theValue) {
        if (!itsSlider) {
            Setup();
        }
        itsSlider.SetValueWithoutNotify(theValue);
    }
    public void Setup() {
        itsSlider = GetComponent<Slider>();
        // The child path matches the names Unity gives a default Slider. The handle must carry the
        // receiver, or no cursor change happens.
        itsMouseClickReceiver = transform.Find("Handle Slide Area").Find("Handle").GetComponent<MouseClickReceiver>();
    }
}
