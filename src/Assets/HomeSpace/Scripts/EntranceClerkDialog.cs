using System;
using System.Collections;
using UnityEngine;

public class EntranceClerkDialog : NpcDialogManager
{
    [SerializeField]
    private TextAsset itsWordData;

    private string[] itsSpeechTable;

    private int itsSpeechSize;

    private int itsSpeechIndex;

    private bool itsAprilFlag;

    protected override void StartDialog()
    {
        switch (this.RefMiddleCount())
        {
            case 1:
                this.SetupSpeechTable();
                DateTimeUtil.SetNow();
                this.itsAprilFlag = DateTimeUtil.CheckAprilFool(false);
                if (this.itsAprilFlag)
                {
                    NpcDialogManager.itsGameLog.AddLog(2, "ギャハハハハッハッ。イーッヒッヒッヒッ。", delegate ()
                    {
                        base.StartCoroutine(this.AprilSequence());
                    });
                    NpcDialogManager.itsGameLog.AppendLog("ブォ、ブフォ、ブファハハハハァ。");
                    NpcDialogManager.itsGameLog.AppendLog("ァ・・・・。");
                    return;
                }
                NpcDialogManager.itsGameLog.AddLog(2, "ご苦労さんです。", new Action(this.DefaultDone));
                NpcDialogManager.itsGameLog.AppendLog("今日は、お散歩ですか。");
                return;
            case 2:
                if (this.itsAprilFlag)
                {
                    NpcDialogManager.itsGameLog.AddLog(2, "ここに人が来る事なんて滅多に無いから油断してましたよ。", new Action(this.DefaultDone));
                    NpcDialogManager.itsGameLog.AppendLog("受付は、本当に暇ですからね。");
                    return;
                }
                NpcDialogManager.itsGameLog.AddLog(2, "受付の仕事なんて暇ですよ。", new Action(this.DefaultDone));
                NpcDialogManager.itsGameLog.AppendLog("実際、人が来る事なんて滅多に無いですからね。");
                return;
        }
        if (this.itsSpeechSize < this.itsSpeechIndex)
        {
            NpcDialogManager.itsGameLog.AddLog(2, "今日は何だか気分が悪いです。", new Action(this.SpeechTableError));
            return;
        }
        NpcDialogManager.itsGameLog.AddLog(2, this.itsSpeechTable[this.itsSpeechIndex - 1], new Action(this.DefaultDone));
        if (Application.isEditor)
        {
            print("EntranceClerk : Speech " + this.itsSpeechIndex);
        }
        this.itsSpeechIndex += UnityEngine.Random.Range(3, 7);
        if (this.itsSpeechSize < this.itsSpeechIndex)
        {
            this.itsSpeechIndex -= this.itsSpeechSize;
        }
        this.SetOption1(this.itsSpeechIndex);
    }

    private IEnumerator AprilSequence()
    {
        yield return new WaitForSeconds(0.2f);
        base.GetComponent<BillboardCharacterJumper>().StartJump();
        yield return new WaitForSeconds(0.8f);
        NpcDialogManager.itsGameLog.AddLog(2, "いや、失礼しました。何だか無性に楽しくなってしまったものですから。", new Action(this.DefaultDone));
        yield break;
    }

    private void SpeechTableError()
    {
        NpcDialogManager.itsGameLog.AddLog(0, "会話データに異常が有りました。 " + this.itsSpeechIndex + " / " + this.itsSpeechSize, new Action(this.DefaultDone));
        this.itsSpeechIndex = 1;
    }

    private void SetupSpeechTable()
    {
        this.itsSpeechTable = this.itsWordData.text.Split(Array.Empty<char>());
        this.itsSpeechSize = this.itsSpeechTable.Length;
        if (Application.isEditor)
        {
            print("EntranceClerk : Speech size=" + this.itsSpeechSize);
        }
        this.itsSpeechIndex = this.GetOption1();
        if (this.itsSpeechIndex < 1 || this.itsSpeechSize < this.itsSpeechIndex)
        {
            this.itsSpeechIndex = UnityEngine.Random.Range(1, 10);
            this.SetOption1(this.itsSpeechIndex);
        }
    }
}
