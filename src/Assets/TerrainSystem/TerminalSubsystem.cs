using UnityEngine;
using UnityEngine.UI;

// A subsystem of the information terminal: its panel is shown while it is open, and a list on it is driven
// with Up/Down/Select, as ConsoleMenu does.
public abstract class TerminalSubsystem : MonoBehaviour
{
    [SerializeField] protected GameStatusHolder itsStatusHolder;
    [SerializeField] private Text[] itsLineText;
    [SerializeField] private Text itsDetailText;

    private int itsCursor;
    private int itsTop;
    private bool itsOpenFlag;

    public void OpenSubsystem()
    {
        gameObject.SetActive(true);
        itsCursor = SubsystemOpen();
        itsTop = 0;
        itsDetailText.text = "";
        itsOpenFlag = true;
        ShowList();
    }

    public void CloseSubsystem()
    {
        itsOpenFlag = false;
        gameObject.SetActive(false);
    }

    private void Update()
    {
        if (!itsOpenFlag || Input.GetButton("void"))
        {
            return;
        }

        if (Input.GetButtonDown("Up") && 0 < itsCursor)
        {
            itsCursor--;
            ShowList();
        }
        else if (Input.GetButtonDown("Down") && itsCursor < RefItemCount() - 1)
        {
            itsCursor++;
            ShowList();
        }
        else if (Input.GetButtonDown("Select") && itsCursor < RefItemCount())
        {
            itsDetailText.text = SelectItem(itsCursor);
            ShowList();
        }
    }

    private void ShowList()
    {
        int theLineCount = itsLineText.Length;
        if (itsCursor < itsTop)
        {
            itsTop = itsCursor;
        }
        else if (itsTop + theLineCount <= itsCursor)
        {
            itsTop = itsCursor - theLineCount + 1;
        }

        for (int i = 0; i < theLineCount; i++)
        {
            int theIndex = itsTop + i;
            if (theIndex < RefItemCount())
            {
                itsLineText[i].text = (theIndex == itsCursor ? "> " : "  ") + GetItemText(theIndex);
            }
            else
            {
                itsLineText[i].text = "";
            }
        }
    }

    // Prepares the list; returns the item the cursor starts on.
    protected abstract int SubsystemOpen();

    protected abstract int RefItemCount();

    protected abstract string GetItemText(int theIndex);

    // Acts on the item; returns the text to show below the list.
    protected abstract string SelectItem(int theIndex);
}
