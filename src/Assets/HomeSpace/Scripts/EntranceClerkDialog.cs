/*
 * Chooses the clerk's lines by RefMiddleCount. The first talk loads the speech table and greets
 * the player, or plays a laughing April-fool sequence. The second talk gives a fixed remark that
 * depends on the stored April flag. Later talks walk through the table using a 1-based index that
 * is saved with SetOption1 and restored with GetOption1. The index jumps forward by a random 3 to
 * 6 entries each time and wraps past the end.
 */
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
        switch (RefMiddleCount())
        {
            case 1:
                SetupSpeechTable();
                DateTimeUtil.SetNow();
                // The flag is kept so that the second talk can pick the matching follow-up line.
                itsAprilFlag = DateTimeUtil.CheckAprilFool(false);
                if (itsAprilFlag)
                {
                    itsGameLog.AddLog(2, "ギャハハハハッハッ。イーッヒッヒッヒッ。", delegate ()
                    {
                        StartCoroutine(AprilSequence());
                    });
                    itsGameLog.AppendLog("ブォ、ブフォ、ブファハハハハァ。");
                    itsGameLog.AppendLog("ァ・・・・。");
                    return;
                }
                itsGameLog.AddLog(2, "ご苦労さんです。", DefaultDone);
                itsGameLog.AppendLog("今日は、お散歩ですか。");
                return;
            case 2:
                if (itsAprilFlag)
                {
                    itsGameLog.AddLog(2, "ここに人が来る事なんて滅多に無いから油断してましたよ。", DefaultDone);
                    itsGameLog.AppendLog("受付は、本当に暇ですからね。");
                    return;
                }
                itsGameLog.AddLog(2, "受付の仕事なんて暇ですよ。", DefaultDone);
                itsGameLog.AppendLog("実際、人が来る事なんて滅多に無いですからね。");
                return;
        }
        // An index equal to itsSpeechSize is still valid, because the table is read at
        // itsSpeechIndex - 1.
        if (itsSpeechSize < itsSpeechIndex)
        {
            itsGameLog.AddLog(2, "今日は何だか気分が悪いです。", SpeechTableError);
            return;
        }
        itsGameLog.AddLog(2, itsSpeechTable[itsSpeechIndex - 1], DefaultDone);
        if (Application.isEditor)
        {
            print("EntranceClerk : Speech " + itsSpeechIndex);
        }
        // Random.Range with integers excludes the upper bound, so the step is 3 to 6. Example:
        // size 20 and index 18 plus 5 gives 23, which wraps to 3.
        itsSpeechIndex += UnityEngine.Random.Range(3, 7);
        if (itsSpeechSize < itsSpeechIndex)
        {
            itsSpeechIndex -= itsSpeechSize;
        }
        SetOption1(itsSpeechIndex);
    }

    private IEnumerator AprilSequence()
    {
        yield return new WaitForSeconds(0.2f);
        // The jump starts 0.2 seconds in, and the apology is logged 0.8 seconds after that.
        GetComponent<BillboardCharacterJumper>().StartJump();
        yield return new WaitForSeconds(0.8f);
        itsGameLog.AddLog(2, "いや、失礼しました。何だか無性に楽しくなってしまったものですから。", DefaultDone);
    }

    private void SpeechTableError()
    {
        itsGameLog.AddLog(0, "会話データに異常が有りました。 " + itsSpeechIndex + " / " + itsSpeechSize, DefaultDone);
        // Restarts the cycle at the first entry after reporting the bad index.
        itsSpeechIndex = 1;
    }

    private void SetupSpeechTable()
    {
        // Split() with no separators splits on whitespace, so each whitespace-separated token
        // becomes one speech entry.
        itsSpeechTable = itsWordData.text.Split();
        itsSpeechSize = itsSpeechTable.Length;
        if (Application.isEditor)
        {
            print("EntranceClerk : Speech size=" + itsSpeechSize);
        }
        itsSpeechIndex = GetOption1();
        // A saved index outside 1..size is replaced by a random start from 1 to 9, which is also
        // saved.
        if (itsSpeechIndex < 1 || itsSpeechSize < itsSpeechIndex)
        {
            itsSpeechIndex = UnityEngine.Random.Range(1, 10);
            SetOption1(itsSpeechIndex);
        }
    }
}
