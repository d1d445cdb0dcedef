using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HangerMediumController : MonoBehaviour
{
    private void ActionStart()
    {
        base.Invoke("PromptTest", 0.7f);
    }

    private void PromptTest()
    {
        if (base.GetComponent<HangerMediumDialog>().TestStatus(new Action(this.Encounter)))
        {
            (base.transform.Find("MediumPrompt")).GetComponent<MediumPromptAction>().PromptOn();
        }
    }

    private void Encounter()
    {
        (base.transform.Find("MediumPrompt")).GetComponent<MediumPromptAction>().PromptOff();
    }
}
