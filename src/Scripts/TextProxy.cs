/*
 * Exposes a text property that forwards to virtual GetText/SetText. The base stores nothing and
 * reads as empty.
 */
using UnityEngine;
public class TextProxy : MonoBehaviour {
    public string text {
        get {
            return GetText();
        }
        set {
            SetText(value);
        }
    }
    protected virtual string GetText() {
        return "";
    }
    protected virtual void SetText(string theValue) {
    }
}
