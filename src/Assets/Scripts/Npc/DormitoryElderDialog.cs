/*
 * Runs the elder's talk. When RefMiddleCount is 1 it gives a greeting chosen by RefLongCount and
 * sortie progress, and stops there. At 2 it sets up the KnowledgeBaseManager from saved options 1
 * and 2, and that talk and every later one show entries from it. When the entries run out, the
 * elder says goodbye and RestStart sends the rest signal, which starts the walk that later calls
 * RestEnd.
 */
using System;
using System.Collections;
using UnityEngine;

public class DormitoryElderDialog : NpcDialogManager
{
	[SerializeField]
	Transform itsPlayer;
	[SerializeField]
	SortieManager itsSortieManager;

	KnowledgeBaseManager itsKnowledgeBase;

	Action itsRestSignal;

	protected override void StartDialog()
	{
		int theCount = RefMiddleCount();

		if(theCount == 1)
		{
			itsGameLog.AddLog(2, "おや、いらっしゃい。", DefaultDone);

			switch(RefLongCount())
			{
			case 1:
				itsGameLog.AppendLog("初にお目に掛かります。ボレさんでしたかな。");
				return;

			case 2:
				itsGameLog.AppendLog("ボレさん、本当に名前は思い出せんのですか。");
				itsGameLog.AppendLog("いくら便宜上とはいえ『亡霊』などと呼ぶのは如何かと思いますが。");
				return;

			default:
				if(SortieManager.RefLongLevel() < 10)
				{
					if(itsSortieManager.RefTotalSortie() < 1)
						itsGameLog.AppendLog("まだ作業には出られておらぬのですな。");
					else
						itsGameLog.AppendLog("もう作業には慣れましたかな。");
				}
				else
				{
					var theResult = itsSortieManager.RefLastResult().Item1;
					if(theResult == SortieManager.enumBattleResult.DONE)
						itsGameLog.AppendLog("作業は順調のようですな。");
					else
						itsGameLog.AppendLog("作業の具合はいかがですな。");
				}
				return;
			}
		}
	 	else if(theCount == 2)
		{
			int theOption2 = GetOption2();
			itsKnowledgeBase = GetComponent<KnowledgeBaseManager>();
			itsKnowledgeBase.Setup(10 < SortieManager.RefLongLevel(), GetOption1(), theOption2, KnowledgeCurrentUp);
			SetOption2(theOption2 + 1);
		}

		(int theFlag, string theWord) = itsKnowledgeBase.GetData();
		// Flag 0 means no entry is left; flag 2 means more lines follow, and they are appended
		// until a flag below 2 arrives.
		if(theFlag == 0)
		{
			// The integer Random.Range excludes its top, so from count 5 on the threshold is 6 to
			// 10: count 7 gives the tired goodbye only on a roll of 8 or more.
			if(theCount < 5)
				itsGameLog.AddLog(2, "今日の所はこれまでで。", RestStart);
			else if(theCount < UnityEngine.Random.Range(6, 11))
				itsGameLog.AddLog(2, "ちょっと疲れてきましたな。今日はもう休むとします。", RestStart);
			else
				itsGameLog.AddLog(2, "お喋りが長くなってしまいましたな。今日はもうおしまい。", RestStart);
		}
		else
		{
			itsGameLog.AddLog(2, theWord, DefaultDone);

			if(theFlag == 2)
			{
				do
				{
					(theFlag, theWord) = itsKnowledgeBase.GetData();
					itsGameLog.AppendLog(theWord);
				} while(2 <= theFlag);
			}
		}
	}

	void KnowledgeCurrentUp(int theValue)
	{
		SetOption1(theValue);
	}

	void RestStart()
	{
		itsRestSignal();

		StartCoroutine(GoodBySequence());
	}

	IEnumerator GoodBySequence()
	{
		Transform theTransform = transform;
		Vector3 thePlayerPosition = itsPlayer.position;

		// Waits until the elder is at least 1.5 units from where the player stood when rest began.
		yield return new WaitWhile(() => (theTransform.position - thePlayerPosition).magnitude < 1.5f);

		itsGameLog.AddLog(2, "おやすみ。", DummyOperation);
	}

	void DummyOperation() {}

	public void RestEnd()
	{
		EndDialog();
	}

	public void SetDelegate(Action theRestSignal)
	{
		itsRestSignal = theRestSignal;
	}
}
