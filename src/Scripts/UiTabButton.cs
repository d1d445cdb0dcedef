/*
 * Runs a row of tabs where the current tab's button is disabled and the others are enabled.
 * Clicking another tab swaps those states and reports the new index through the delegate.
 * SetDelegate reports the current tab at once, so the listener starts in sync.
 */
using UnityEngine;
public class UiTabButton : MonoBehaviour {
    [SerializeField]
    private UiButtonSwitcher[] itsTabButton;
    [SerializeField]
    private int itsInitTab;
    private int itsCurrentTab;
    private int itsTabCount;
    private System.Action<int> itsSelectSignal;
    private void Awake() {
        itsTabCount = itsTabButton.Length;
        itsCurrentTab = itsInitTab;
    }
    private void Start() {
        for (int i = 0; i < itsTabCount; i++) {
            itsTabButton[i].SetInteractable(i == itsCurrentTab ? false : true);
        }
    }
    /// <summary>
    /// Clicking the already active tab does nothing. theTab must be a valid index, and SetDelegate
    /// must have run before any other tab is clicked.
    /// </summary>
    public void TabClick(int theTab) {
        if (theTab != itsCurrentTab) {
            itsTabButton[itsCurrentTab].SetInteractable(true);
            itsTabButton[theTab].SetInteractable(false);
            itsCurrentTab = theTab;
            itsSelectSignal(itsCurrentTab);
        }
    }
    public void SetDelegate(System.Action<int> theSelectSignal) {
        itsSelectSignal = theSelectSignal;
        itsSelectSignal(itsCurrentTab);
    }
}
