/*
 * Shows or hides a helper NPC according to WeaklingHelper. When the game status opens, it checks
 * the weakling level one frame later and hides the NPC if the level is 0. ActionStart waits one
 * second, then lets the helper appear at level 0 if TestWeaklingOn passes. At other levels it
 * sends the helper away if TestWeaklingOff passes, or shows its prompt if the dialog accepts. The
 * dialog receives a delegate in Awake that starts GoawaySequence, so a conversation can also
 * dismiss the helper.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HelperDaemonController : MonoBehaviour
{
    [SerializeField]
    private GameObject itsInEffect;

    [SerializeField]
    private GameObject itsOutEffect;

    private NpcMotor itsMotor;

    private WeaklingHelper itsHelper;

    private HelperDaemonDialog itsDialog;

    private void Awake()
    {
        itsMotor = GetComponent<NpcMotor>();
        itsHelper = GetComponent<WeaklingHelper>();
        itsDialog = GetComponent<HelperDaemonDialog>();
        itsDialog.SetDelegate(delegate ()
        {
            StartCoroutine(GoawaySequence());
        });
    }

    private void GameStatusOpend(GameStatusHolder theStatusHolder)
    {
        StartCoroutine(InitSequence());
    }

    private IEnumerator InitSequence()
    {
        yield return null;
        if (itsHelper.RefWeaklingLevel() == 0)
        {
            itsMotor.Hide();
        }
    }

    private void ActionStart()
    {
        Invoke("WeaklingTest", 1f);
    }

    private void WeaklingTest()
    {
        if (itsHelper.RefWeaklingLevel() == 0)
        {
            if (itsHelper.TestWeaklingOn())
            {
                // On appearing, the encounter callback is set directly, because TestStatus is not
                // called on this path.
                GetComponent<HelperDaemonDialog>().SetEncounterSignal(Encounter);
                StartCoroutine(AppearSequence());
                return;
            }
        }
        else if (itsHelper.TestWeaklingOff())
        {
            StartCoroutine(GoawaySequence());
            return;
        }
        else if (GetComponent<HelperDaemonDialog>().TestStatus(Encounter))
        {
            transform.Find("HelperPrompt").GetComponent<MediumPromptAction>().PromptOn();
            return;
        }
    }

    private IEnumerator AppearSequence()
    {
        yield return new WaitForSeconds(0.1f);
        // The NPC arrives and its effect and jump start together; the prompt appears one second
        // later.
        itsMotor.Arrive();
        Instantiate(itsInEffect, transform.position, Quaternion.identity);
        GetComponent<BillboardCharacterJumper>().StartJump();
        yield return new WaitForSeconds(1f);
        transform.Find("HelperPrompt").GetComponent<MediumPromptAction>().PromptOn();
    }

    private IEnumerator GoawaySequence()
    {
        yield return new WaitForSeconds(0.1f);
        Instantiate(itsOutEffect, transform.position, Quaternion.identity);
        GetComponent<BillboardCharacterJumper>().StartJump();
        yield return new WaitForSeconds(0.3f);
        // Hides the NPC 0.4 seconds after the sequence starts, once the exit effect and jump have
        // begun.
        itsMotor.Hide();
    }

    private void Encounter()
    {
        transform.Find("HelperPrompt").GetComponent<MediumPromptAction>().PromptOff();
    }
}
