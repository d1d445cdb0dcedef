/*
 * Runs the girl's talk, driven by a friendship level saved in option 2 plus 12 and clamped to -10
 * through 50. Below 30, each talk startles her and costs 5. From 30, a RefMiddleCount of 1 adds 1
 * and greets, and set lines appear at count 2 for odd levels 37 to 43. From 45, that first talk
 * shuffles lines from itsWordData; later talks show three to five of them, and then she offers a
 * mini game.
 */
using System;
using UnityEngine;

public class DormitoryGirlDialog : NpcDialogManager
{
	[SerializeField]
	TextAsset itsWordData;
	[SerializeField]
	MiniGameManager itsMiniGame;

	int itsFriendlyLevel;
	int itsEscapeCount;

	// 親密度が45以上になるとお喋りが可能になる
	string[] itsSpeechTable;
	int[] itsSpeechQueue;
	int itsSpeechSize;
	int itsSpeechIndex;
	int itsSpeechPoint;
	int itsSpeechLimit;

	public bool Setup()
	{
		itsFriendlyLevel = GetOption2() - 12;

		// 保存値が0（未設定）だった場合は親密度を0として扱う
		if(itsFriendlyLevel == -12) itsFriendlyLevel = 0;

		return 30 <= itsFriendlyLevel;
	}

	public void Escape()
	{
		itsEscapeCount++;

		// The first escape adds 3 and each later one takes 1, so three escapes give +1.
		if(itsEscapeCount == 1)
		{
			itsFriendlyLevel += 3;
		}
		else
		{
			itsFriendlyLevel--;
		}
		SaveFriendlyLevel();
	}

	void SaveFriendlyLevel()
	{
		// After clamping, saved values run from 2 to 62, so a saved 0 can only mean nothing was
		// ever saved.
		itsFriendlyLevel = Mathf.Clamp(itsFriendlyLevel, -10, 50);
		SetOption2(itsFriendlyLevel + 12);
	}

	protected override void StartDialog()
	{
		// もし親密度が30未満だったら
		if(itsFriendlyLevel < 30)
		{
			itsGameLog.AddLog(2, "キャッ", DefaultDone);

			itsFriendlyLevel -= 5;

			SaveFriendlyLevel();
		}
		else
		{
			int theCount = RefMiddleCount();
			if(theCount == 1)
			{
				itsFriendlyLevel++;
				SaveFriendlyLevel();

				if(itsFriendlyLevel < 36)
					itsGameLog.AddLog(2, "・・・・・", DefaultDone);
				else
					itsGameLog.AddLog(2, "こんにちは。", DefaultDone);

				// もし親密度が45以上だったら
				if(45 <= itsFriendlyLevel)
				{
					SetupSpeechTable();
				}
			}
			else
			{
				if(itsFriendlyLevel < 45)
				{
					if(itsFriendlyLevel < 36)
					{
						itsGameLog.AddLog(2, "・・・・・", DefaultDone);
					}
					else if(theCount == 2)
					{
						// 親密度が37
						if(itsFriendlyLevel == 37)
						{
							itsGameLog.AddLog(2, "ママがね、ボレさんは怖くないからって言ってたの。", DefaultDone);
						}
						// 親密度が39
						else if(itsFriendlyLevel == 39)
						{
							itsGameLog.AddLog(2, "お仕事、大変なんだってね。", DefaultDone);
						}
						// 親密度が41
						else if(itsFriendlyLevel == 41)
						{
							itsGameLog.AddLog(2, "お仕事がうまくいくように、お祈りしておいたよ。", DefaultDone);
						}
						// 親密度が43
						else if(itsFriendlyLevel == 43)
						{
							itsGameLog.AddLog(2, "長老のおじいちゃんの昔話は難しくて分からないよ。", DefaultDone);
						}
						// 他
						else
						{
							itsGameLog.AddLog(2, "はーい。", DefaultDone);
						}
					}
					else
					{
						itsGameLog.AddLog(2, "はーい。", DefaultDone);
					}
				}
				else
				{
					// まだ今回のお喋り回数の上限に達していなければ
					if(itsSpeechPoint < itsSpeechLimit)
					{
						// 次のセリフを表示
						itsGameLog.AddLog(2, itsSpeechTable[itsSpeechIndex - 1], DefaultDone);
						if(Application.isEditor) print("DormitoryGirl : Speech " + itsSpeechIndex.ToString());

						// お喋り回数を更新
						itsSpeechPoint++;

						// 次のセリフ番号を用意しておく
						itsSpeechIndex = itsSpeechQueue[itsSpeechPoint];
						// Speech numbers are 1-based; saving the next one in option 1 makes the
						// next shuffle put it first.
						SetOption1(itsSpeechIndex);
					}
					else
					{
						itsGameLog.AddLog(2, "ゲームして遊ばない？", MiniGameAsk);
					}
				}
			}
		}
	}

	void MiniGameAsk()
	{
		itsGameLog.AddPrompt(3, "０：いいえ。 ／ １：はい。", 1, MiniGameConfirm);
	}

	void MiniGameConfirm(int theResult)
	{
		if(theResult == 1)
		{
			itsGameLog.OverwriteLog(1, "はい。", MiniGameStart);
		}
		else
		{
			itsGameLog.OverwriteLog(1, "いいえ。", MiniGameExit);
		}
	}

	void MiniGameStart()
	{
		// OpenGame returns the introduction lines. The first starts the log entry whose callback
		// prompts and starts the game, and the rest are appended to it.
		string[] theIntroduction = itsMiniGame.OpenGame(0);
		itsGameLog.AddLog(0, theIntroduction[0], MiniGamePrompt);
		if(1 < theIntroduction.Length)
		{
			for(int i = 1; i < theIntroduction.Length; i++)
			{
				itsGameLog.AppendLog(theIntroduction[i]);
			}
		}
		itsGameLog.AppendLog("常に女の子が先手になります。");
	}

	void MiniGamePrompt()
	{
		itsGameLog.AddPrompt(3, "マウスで操作してください。何時でも数字の０キーで中断･終了します。",
			0, MiniGameEnd);
		itsMiniGame.StartGame();
	}

	void MiniGameEnd(int theResult)
	{
		itsMiniGame.CloseGame();
		itsGameLog.AddLog(0, "終了しました。", MiniGameExit);
	}

	void MiniGameExit()
	{
		itsGameLog.AddLog(2, "また遊んでね。", DefaultDone);
	}

	void SetupSpeechTable()
	{
		// セリフデータを空白で区切って入れておく為の配列を用意
		itsSpeechTable = itsWordData.text.Split();
		// Split with no arguments breaks on any whitespace, so each speech line is one space-free
		// word of the file.
		itsSpeechSize = itsSpeechTable.Length;

		// 会話開始の時に次のセリフ番号をセット
		itsSpeechIndex = GetOption1();

		// もし保存されたセリフ番号が範囲外なら
		if(itsSpeechIndex < 1 || itsSpeechSize < itsSpeechIndex)
		{
			// 最初のセリフから始める
			itsSpeechIndex = 1;
			SetOption1(itsSpeechIndex);
		}

		// 会話内容のランダマイズ用の"番号の交換順"を用意
		itsSpeechQueue = new int[itsSpeechSize];

		// 番号交換用の配列に1から順に番号を入れて初期化
		for(int i = 0; i < itsSpeechSize; i++)
		{
			itsSpeechQueue[i] = i + 1;
		}

		// 配列の要素が2以上ある場合は番号の入れ換えを行う（先頭は入れ換えない）
		if(1 < itsSpeechSize)
		{
			// もし始まりのセリフが1でなかったら
			if(1 < itsSpeechIndex)
			{
				// 保存されたセリフ番号を先頭に置く
				itsSpeechQueue[0] = itsSpeechIndex;
				// Swapping the saved number with 1 keeps every number exactly once; for example,
				// size 5 and saved 3 give 3, 2, 1, 4, 5.
				itsSpeechQueue[itsSpeechIndex - 1] = 1;
			}

			for(int i = 1; i < itsSpeechSize; i++)
			{
				// The integer Range excludes its top, so j runs from 1 to size minus 1 and slot 0
				// keeps the saved number.
				int j = UnityEngine.Random.Range(1, itsSpeechSize);
				if(j != i)
				{
					int theTmp = itsSpeechQueue[j];
					itsSpeechQueue[j] = itsSpeechQueue[i];
					itsSpeechQueue[i] = theTmp;
				}
			}
		}

		// 交換順の先頭から開始
		itsSpeechPoint = 0;

		// 今回お喋りする回数を決定する
		itsSpeechLimit = UnityEngine.Random.Range(3, 6);
		if(Application.isEditor) print("DormitoryGirl : Speech size=" + itsSpeechLimit.ToString()
			+ " / " + itsSpeechSize.ToString());
	}

	/// <summary>
	/// Reads the saved level directly, so it works without Setup; it is true from level 41, which
	/// is a saved value of 53.
	/// </summary>
	public bool GetLuck()
	{
		int theFriendlyLevel = GetOption2() - 12;

		return 40 < theFriendlyLevel;
	}
}
