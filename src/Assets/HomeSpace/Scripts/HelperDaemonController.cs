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
        this.itsMotor = base.GetComponent<NpcMotor>();
        this.itsHelper = base.GetComponent<WeaklingHelper>();
        this.itsDialog = base.GetComponent<HelperDaemonDialog>();
        this.itsDialog.SetDelegate(new Action(delegate ()
        {
            base.StartCoroutine(this.GoawaySequence());
        }));
    }

    private void GameStatusOpend(GameStatusHolder theStatusHolder)
    {
        base.StartCoroutine(this.InitSequence());
    }

    private IEnumerator InitSequence()
    {
        yield return null;
        if (this.itsHelper.RefWeaklingLevel() == 0)
        {
            this.itsMotor.Hide();
        }
        yield break;
    }

    private void ActionStart()
    {
        base.Invoke("WeaklingTest", 1f);
    }

    private void WeaklingTest()
    {
        if (this.itsHelper.RefWeaklingLevel() == 0)
        {
            if (this.itsHelper.TestWeaklingOn())
            {
                base.GetComponent<HelperDaemonDialog>().SetEncounterSignal(new Action(this.Encounter));
                base.StartCoroutine(this.AppearSequence());
                return;
            }
        }
        else if (this.itsHelper.TestWeaklingOff())
        {
            base.StartCoroutine(this.GoawaySequence());
            return;
        }
        else if (base.GetComponent<HelperDaemonDialog>().TestStatus(new Action(this.Encounter)))
        {
            (base.transform.Find("HelperPrompt")).GetComponent<MediumPromptAction>().PromptOn();
            return;
        }
    }

    private IEnumerator AppearSequence()
    {
        yield return new WaitForSeconds(0.1f);
        this.itsMotor.Arrive();
        UnityEngine.Object.Instantiate<GameObject>(this.itsInEffect, base.transform.position, Quaternion.identity);
        base.GetComponent<BillboardCharacterJumper>().StartJump();
        yield return new WaitForSeconds(1f);
        (base.transform.Find("HelperPrompt")).GetComponent<MediumPromptAction>().PromptOn();
        yield break;
    }

    private IEnumerator GoawaySequence()
    {
        yield return new WaitForSeconds(0.1f);
        UnityEngine.Object.Instantiate<GameObject>(this.itsOutEffect, base.transform.position, Quaternion.identity);
        base.GetComponent<BillboardCharacterJumper>().StartJump();
        yield return new WaitForSeconds(0.3f);
        this.itsMotor.Hide();
        yield break;
    }

    private void Encounter()
    {
        (base.transform.Find("HelperPrompt")).GetComponent<MediumPromptAction>().PromptOff();
    }
}
