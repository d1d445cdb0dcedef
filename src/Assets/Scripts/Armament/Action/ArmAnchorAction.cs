/*
 * Toggles an anchor mode: while active, Update adds itsAnchorWeight as external drag on the
 * parent's ThrustMotor every frame, with the effect sprite shown and a busy signal raised.
 * TriggerOn flips the mode, TriggerOut only switches it off, and StartArmament relies on itsAudio
 * already having been set by SetupArmament.
 */
using UnityEngine;

public class ArmAnchorAction : ArmamentAction
{
	[SerializeField]
	private float itsAnchorWeight;

	private AudioSource itsAudio;
	private GameObject itsEffect;
	private ThrustMotor itsThrustMotor;
	private bool itsActiveFlag;

	protected override void SetupArmament()
	{
		itsAudio = GetComponent<AudioSource>();
	}

	protected override void StartArmament()
	{
		itsEffect = itsTransform.Find("EffectSprite").gameObject;
		itsEffect.GetComponent<SpriteRenderer>().sprite = ArmamentSpritesProvider.GetAnchor();

		// Null when there is no parent or the parent has no ThrustMotor; Update then adds no drag
		// and only the effect shows.
		itsThrustMotor = (itsTransform.parent) ? itsTransform.parent.GetComponent<ThrustMotor>() : null;
		if(itsPlayerFlag)
		{
			itsAudio.spatialBlend = 0.0f;
		}
	}

	private void Update()
	{
		if(itsActiveFlag && itsThrustMotor)
		{
			// Added again on each frame, so the drag stops the frame after itsActiveFlag clears.
			itsThrustMotor.AddExternalDrag(itsAnchorWeight);
		}
	}

	protected override void TriggerOn()
	{
		if(itsActiveFlag)
		{
			itsActiveFlag = false;
			itsEffect.SetActive(false);
			SendBusySignal(false);
		}
		else
		{
			itsActiveFlag = true;
			itsAudio.Play();
			itsEffect.SetActive(true);
			SendBusySignal(true);
		}
	}

	protected override void TriggerOut()
	{
		if(itsActiveFlag)
		{
			itsActiveFlag = false;
			itsEffect.SetActive(false);
			SendBusySignal(false);
		}
	}

	public override bool GetStatus()
	{
		return itsActiveFlag;
	}

	public override int GetArmamentId()
	{
		return 55;
	}

	public override string GetDisplayName()
	{
		return "Anchor";
	}

	public override bool GetOffsetMode()
	{
		return false;
	}

	public override Vector4 GetActionRange()
	{
		return new Vector4(0.0f, 180.0f, 0.0f, -1.0f);
	}

	protected override int[] GetLevelTable()
	{
		return new int[5]{5, 9999, 9999, 9999, 9999};
	}
}
