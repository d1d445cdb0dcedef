/*
 * Each physics step, this moves the backdrop sprite in fixed steps after the tracked player, tints
 * it brighter as the player moves faster, and turns a LoopAudio on or off depending on the
 * player's z value. Once the player Transform is gone, it stops the audio if it was on and removes
 * only this component.
 */
using UnityEngine;

public class BackdropMotor2 : MonoBehaviour
{
	[SerializeField]
	Transform	itsPlayer;

	Color		itsColor = Color.white;
	Transform	itsTransform;
	SpriteRenderer	itsRenderer;
    LoopAudio		itsAudio;
    Vector2		    itsPlayerPosition = Vector2.zero;
	int			itsPosX;
	int			itsPosY;
	float		itsSpeed;
	bool		itsActiveFlag;


	void Awake ()
	{
		itsTransform = transform;
		itsRenderer  = GetComponent<SpriteRenderer> ();
		itsAudio     = GetComponent<LoopAudio> ();
	}
	
	void FixedUpdate ()
	{
		if (itsPlayer) {
			var itsNow = itsPlayer.position;
			// Snaps to the nearest multiple of 102.4. For example, x = 250 gives 250 / 102.4 ≈
			// 2.44, which rounds to 2, so the backdrop moves to x = 204.8.
			int itsPx  = Mathf.RoundToInt (itsNow.x / 102.4f);
			int itsPy  = Mathf.RoundToInt (itsNow.y / 102.4f);
			float itsMoveSpeed = ((Vector2)itsNow - itsPlayerPosition).magnitude / Time.deltaTime;
			bool itsBgmFlag = itsNow.z < 50.0f;

			// 位置から背景座標を計算
			if (itsPx != itsPosX || itsPy != itsPosY) {
				var itsPos = itsTransform.position;
				itsPosX = itsPx;
				itsPosY = itsPy;
				itsPos.x = itsPosX * 102.4f;
				itsPos.y = itsPosY * 102.4f;
				itsTransform.position = itsPos;
			}

			// 速度から背景の明るさを調整
			if (1.0f < Mathf.Abs (itsMoveSpeed - itsSpeed) || (itsMoveSpeed == 0.0f && 0.0f < itsSpeed)) {
				// Speed is a magnitude and never negative, so the value runs from 187/255 ≈ 0.73
				// at rest up to the 0.9 cap, which is reached at about 43 units per second.
				float itsBrightness = Mathf.Clamp ((187.0f + itsMoveSpeed) / 255.0f, 0.6f, 0.9f);
				itsColor.r = itsBrightness;
				itsColor.g = itsBrightness;
				itsColor.b = itsBrightness;
				itsRenderer.color = itsColor;
				itsSpeed = itsMoveSpeed;
			}

			// 高度からBGMのON/OFFを調整
			if (itsBgmFlag != itsActiveFlag) {
				itsActiveFlag = itsBgmFlag;
				if (itsActiveFlag) {
					itsAudio.PlayAudio (0.25f);
				} else {
					itsAudio.StopAudio (0.25f);
				}
			}

			itsPlayerPosition = itsNow;
		} else {
			// 自機がいなくなったらBGMをOFFにしてコンポーネントを削除
            if (itsActiveFlag) {
                itsAudio.StopAudio(0.25f);
            }
            Destroy (this);
		}
	}
}
