/*
 * Lets the player set a volume from 0 to 100 with the Up and Down buttons on a dial display, while
 * a character double-jumps in time with a looping sound. GameStatusOpend must run first, because
 * it loads the saved volume, records the dial's base rotation and stores the holder that
 * EndSetting saves to. StartSetting shows the dial and turns on input. EndSetting saves the value
 * and hides the dial, but calls back only after one last jump. Each change sends ten times the
 * volume to AudioVolumeManager.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AudioVolumeSetting : MonoBehaviour
{
	[SerializeField]
	BillboardCharacterJumper itsJumper;
	[SerializeField]
	GameObject itsVolumeDisplay;
	[SerializeField]
	UiObjectPointer itsObjectPointer;
	AudioVolumeManager itsAudioVolumeManager;
	LoopAudio itsLoopAudio;

	GameStatusHolder itsStatusHolder;
	Text itsVolumeText;
	Transform itsVolumePi;

	int itsCurrentVolume;
	Vector3 itsCurrentEuler;
	bool itsSettingFlag;
	bool itsLoopFlag;

	void Awake()
	{
		itsAudioVolumeManager = GetComponent<AudioVolumeManager>();

		itsLoopAudio = GetComponent<LoopAudio>();
		itsLoopAudio.SetLoopSignal(LoopPeriod);

		itsVolumeText = itsVolumeDisplay.transform.Find("AudioVolumeText").GetComponent<Text>();
		itsVolumeDisplay.transform.Find("AudioVolumeMask")
			.GetComponent<Image>().sprite = GameSpriteProvider.GetPlane();
		itsVolumePi = itsVolumeDisplay.transform.Find("AudioVolumeMask").Find("AudioVolumePi");
		itsVolumePi.GetComponent<Image>().sprite = GameSpriteProvider1.GetAudioVolume();
		itsVolumeDisplay.SetActive(false);
	}

	void Update()
	{
		// GetButtonDown is true for one frame, so each press steps once and starts a coroutine
		// that repeats while the button is held; input is ignored while "void" is held.
		if(itsSettingFlag && !Input.GetButton("void"))
		{
			if(Input.GetButtonDown("Up"))
			{
				if(itsCurrentVolume < 100)
				{
					itsCurrentVolume++;
					itsAudioVolumeManager.SetVolumePosition(itsCurrentVolume * 10);
					VolumeDisplay();
					StartCoroutine(FastUpSequence());
				}
			}
			else if(Input.GetButtonDown("Down"))
			{
				if(0 < itsCurrentVolume)
				{
					itsCurrentVolume--;
					itsAudioVolumeManager.SetVolumePosition(itsCurrentVolume * 10);
					VolumeDisplay();
					StartCoroutine(FastDownSequence());
				}
			}
		}
	}

	IEnumerator FastUpSequence()
	{
		// Repeats begin 0.5 s after the press and then come every 0.1 s. Holding Down as well
		// pauses them, and releasing Up or reaching 100 ends the loop.
		float theStartTime = Time.time + 0.5f;

		while(Input.GetButton("Up") && (itsCurrentVolume < 100))
		{
			if((theStartTime < Time.time) && !Input.GetButton("Down"))
			{
				itsCurrentVolume++;
				itsAudioVolumeManager.SetVolumePosition(itsCurrentVolume * 10);
				VolumeDisplay();
				theStartTime += 0.1f;
			}

			yield return null;
		}
	}

	IEnumerator FastDownSequence()
	{
		float theStartTime = Time.time + 0.5f;

		while(Input.GetButton("Down") && (0 < itsCurrentVolume))
		{
			if((theStartTime < Time.time) && !Input.GetButton("Up"))
			{
				itsCurrentVolume--;
				itsAudioVolumeManager.SetVolumePosition(itsCurrentVolume * 10);
				VolumeDisplay();
				theStartTime += 0.1f;
			}

			yield return null;
		}
	}

	// ゲームステータスが開かれた時に発生する処理
	void GameStatusOpend(GameStatusHolder theStatusHolder)
	{
		itsStatusHolder = theStatusHolder;

		itsCurrentVolume = itsStatusHolder.GetAudioVolume();
		itsAudioVolumeManager.SetVolumePosition(itsCurrentVolume * 10);
		itsCurrentEuler = itsVolumePi.localEulerAngles;
	}

	public void StartSetting()
	{
		Vector3 theScreenPoint = itsObjectPointer.GetScreenPoint();
		theScreenPoint -= new Vector3(300.0f, 300.0f, 0.0f);
		itsVolumeDisplay.transform.localPosition = theScreenPoint;

		VolumeDisplay();
		itsVolumeDisplay.SetActive(true);

		itsLoopAudio.PlayAudio(0.1f);
		// スタート直後に最初のジャンプを行う
		LoopPeriod(0);
		itsSettingFlag = true;
	}

	void VolumeDisplay()
	{
		itsVolumeText.text = itsCurrentVolume.ToString();

		// At 1.8 degrees per step, 100 is a half turn; 50 gives a z angle of -90.
		itsCurrentEuler.z = -(itsCurrentVolume * 1.8f);
		itsVolumePi.localEulerAngles = itsCurrentEuler;
	}

	public void EndSetting(Action theEndSignal)
	{
		itsStatusHolder.SetAudioVolume(itsCurrentVolume);

		itsSettingFlag = false;
		itsVolumeDisplay.SetActive(false);

		StartCoroutine(EndSequence(theEndSignal));
	}

	/// <summary>
	/// LoopPeriod sets itsLoopFlag again on the next loop signal, so the end waits until that
	/// signal has started the final double jump.
	/// </summary>
	IEnumerator EndSequence(Action theEndSignal)
	{
		// 終了直前のジャンプを行う為にフラグを解除（キー操作の生成は継続する）
		itsLoopFlag = false;

		// 終了直前のジャンプを待つ
		yield return new WaitUntil(() => itsLoopFlag);
		// 終了直前の効果音再生
		itsLoopAudio.StopAudio(0.6f);
		// 終了直前のキャラ操作に必要な時間待つ
		yield return new WaitForSeconds(0.7f);
		// ゲームを閉じる処理
		theEndSignal();
	}

	void LoopPeriod(int theCount)
	{
		itsLoopFlag = true;
		itsJumper.StartJump();
		StartCoroutine(JumpSequence());
	}

	/// <summary>
	/// 0.3 s outlasts one jump, which takes about 0.27 s in BillboardCharacterJumper, so this
	/// second StartJump is not refused as an overlap.
	/// </summary>
	IEnumerator JumpSequence()
	{
		// 二連続でジャンプする為の待ち時間を用意
		yield return new WaitForSeconds(0.3f);
		itsJumper.StartJump();
	}
}
