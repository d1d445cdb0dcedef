/*
 * ActionStart schedules PromptTest after 0.7 seconds. If HangerMediumDialog.TestStatus accepts,
 * the MediumPrompt child is shown. Encounter, which is handed to the dialog, hides the prompt
 * again.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HangerMediumController : MonoBehaviour
{
    private void ActionStart()
    {
        // Invoke finds the method by name, so renaming PromptTest requires changing this string as
        // well.
        Invoke("PromptTest", 0.7f);
    }

    private void PromptTest()
    {
        if (GetComponent<HangerMediumDialog>().TestStatus(Encounter))
        {
            transform.Find("MediumPrompt").GetComponent<MediumPromptAction>().PromptOn();
        }
    }

    private void Encounter()
    {
        transform.Find("MediumPrompt").GetComponent<MediumPromptAction>().PromptOff();
    }
}
