/*
 * Backs TextProxy with the TextMeshProUGUI on the same object. The component is looked up on the
 * first get or set and then cached, so no Awake ordering is needed.
 */
using TMPro;
public class TextProxyTmp : TextProxy {
    private TextMeshProUGUI itsTextComponent;
    protected override string GetText() {
        if (itsTextComponent is null) {
            itsTextComponent = GetComponent<TextMeshProUGUI>();
        }
        return itsTextComponent.text;
    }
    protected override void SetText(string theValue) {
        if (itsTextComponent is null) {
            itsTextComponent = GetComponent<TextMeshProUGUI>();
        }
        itsTextComponent.text = theValue;
    }
}
