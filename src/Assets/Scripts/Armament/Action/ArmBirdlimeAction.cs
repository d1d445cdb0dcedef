/*
 * Toggles a sticky field: while active, Update adds itsBirdlimeFriction and itsBirdlimeFrictionA
 * as drag to every other unit's main-body detector within 10 units. A sprite's alpha pulses
 * between itsEffectMin and itsEffectMax while active. After TriggerOn switches the field off, the
 * alpha fades to zero before the sprite hides, while TriggerOut hides it at once.
 */
using UnityEngine;

public class ArmBirdlimeAction : ArmamentAction
{
	[SerializeField]
	private float itsBirdlimeFriction;

	[SerializeField]
	private float itsBirdlimeFrictionA;

	private GameObject itsEffect;
	private SpriteRenderer itsEffectRenderer;
	private AudioSource itsAudio;
	private static readonly float itsEffectMin = 0.01f;
	private static readonly float itsEffectMax = 0.02f;
	private float itsEffectSpeed = 0.03f;
	private float itsEffectAlpha;
	private Color itsEffectColor;
	private bool itsEffectFlag;
	private bool itsActiveFlag;

	protected override void SetupArmament()
	{
		itsAudio = GetComponent<AudioSource>();
	}

	protected override void StartArmament()
	{
		itsEffect = itsTransform.Find("EffectSprite").gameObject;
		itsEffectRenderer = itsEffect.GetComponent<SpriteRenderer>();
		itsEffectRenderer.sprite = ArmamentSpritesProvider.GetBirdlime();
		itsEffectColor = itsEffectRenderer.color;
		if(itsPlayerFlag)
		{
			itsAudio.spatialBlend = 0.0f;
		}
	}

	private void Update()
	{
		if(itsActiveFlag)
		{
			Collider[] theCollider = Physics.OverlapSphere(itsTransform.position, 10.0f);
			if(theCollider != null)
			{
				foreach(Collider theUnit in theCollider)
				{
					DamageDetector theDetector = theUnit.GetComponent<DamageDetector>();
					if(theDetector && theDetector.RefMainBody() && theDetector.RefMainObjectId()!=itsMainObjectId)
					{
						theDetector.AddDrag(itsBirdlimeFriction, itsBirdlimeFrictionA);
					}
				}
			}
		}

		if(itsEffectFlag)
		{
			// At a speed of 0.03 per second, alpha rises from 0 to 0.02 in about 0.67 seconds,
			// then falls back below 0.01 in about 0.33 seconds; it can overshoot either bound by
			// one frame's step.
			itsEffectAlpha += itsEffectSpeed * Time.deltaTime;
			if(0<itsEffectSpeed)
			{
				if(itsEffectMax <= itsEffectAlpha)
				{
					itsEffectSpeed *= -1.0f;
				}
			}
			else
			{
				if(itsEffectAlpha < itsEffectMin)
				{
					if(itsActiveFlag)
					{
						itsEffectSpeed *= -1.0f;
					}
					else if(itsEffectAlpha <= 0.0f)
					{
						itsEffectAlpha = 0.0f;
						itsEffectFlag = false;
						itsEffect.SetActive(false);
					}
				}
			}
			itsEffectColor.a = itsEffectAlpha;
			itsEffectRenderer.color = itsEffectColor;
		}
	}

	protected override void TriggerOn()
	{
		itsActiveFlag = !itsActiveFlag;
		if(itsActiveFlag)
		{
			itsAudio.Play();
			// Resumes the pulse from the current alpha, so re-enabling during a fade does not
			// flash the sprite's original alpha.
			itsEffectColor.a = itsEffectAlpha;
			itsEffectRenderer.color = itsEffectColor;
			itsEffect.SetActive(true);
			itsEffectFlag = true;
		}
		// Sends false on switch-off while the sprite keeps fading in Update.
		SendBusySignal(itsActiveFlag);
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
		return 95;
	}

	public override string GetDisplayName()
	{
		return "Birdlime";
	}

	public override bool GetOffsetMode()
	{
		return false;
	}

	public override Vector4 GetActionRange()
	{
		return new Vector4(10.0f, 180.0f, 0.0f, -1.0f);
	}

	protected override int[] GetLevelTable()
	{
		return new int[5]{5, 9999, 9999, 9999, 9999};
	}
}
