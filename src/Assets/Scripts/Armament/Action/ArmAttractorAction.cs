/*
 * Toggles a pull field: while active, Update finds colliders within 30 units and pulls every other
 * unit's main-body detector toward this armament, while pushing its own ThrustMotor the opposite
 * way. TriggerOn flips the field together with the looped audio and particles; TriggerOut only
 * switches it off.
 */
using UnityEngine;

public class ArmAttractorAction : ArmamentAction
{
	[SerializeField]
	private float itsPower;

	private LoopAudio itsLoopAudio;
	private ParticleSystem itsEffectEmitter;
	private ThrustMotor itsThrustMotor;
	private bool itsActiveFlag;

	protected override void SetupArmament()
	{
		itsLoopAudio = GetComponent<LoopAudio>();
	}

	protected override void StartArmament()
	{
		itsEffectEmitter = itsTransform.Find("EffectEmitter").GetComponent<ParticleSystem>();
		itsThrustMotor = (itsTransform.parent) ? itsTransform.parent.GetComponent<ThrustMotor>() : null;
		if(itsPlayerFlag)
		{
			GetComponent<AudioSource>().spatialBlend = 0.0f;
		}
	}

	private void Update()
	{
		if(itsActiveFlag)
		{
			Collider[] theCollider = Physics.OverlapSphere(itsTransform.position, 30.0f);
			if(theCollider != null)
			{
				foreach(Collider theUnit in theCollider)
				{
					DamageDetector theDetector = theUnit.GetComponent<DamageDetector>();
					// Skips colliders that are not main-body detectors, and skips parts of the
					// unit that owns this armament, which are identified by their main object id.
					if(theDetector && theDetector.RefMainBody() && theDetector.RefMainObjectId()!=itsMainObjectId)
					{
						// The magnitude is itsPower at any distance above zero, so a unit 5 or 25
						// units away gets the same pull and only the direction differs.
						Vector3 theForce = (itsTransform.position-theUnit.transform.position).normalized * itsPower;
						theDetector.HitForce(theForce, 1);

						if(itsThrustMotor)
						{
							// The reaction is scaled by frame time while HitForce gets the full
							// force, and it is added once per matching collider.
							itsThrustMotor.AddExternalForce(-theForce*Time.deltaTime);
						}
					}
				}
			}
		}
	}

	protected override void TriggerOn()
	{
		if(itsActiveFlag)
		{
			itsActiveFlag = false;
			itsLoopAudio.StopAudio(0.1f);
			itsEffectEmitter.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
			SendBusySignal(false);
		}
		else
		{
			itsActiveFlag = true;
			itsLoopAudio.PlayAudio(0.1f);
			itsEffectEmitter.Play();
			SendBusySignal(true);
		}
	}

	protected override void TriggerOut()
	{
		if(itsActiveFlag)
		{
			itsActiveFlag = false;
			itsLoopAudio.StopAudio(0.1f);
			itsEffectEmitter.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
			SendBusySignal(false);
		}
	}

	public override bool GetStatus()
	{
		return itsActiveFlag;
	}

	public override int GetArmamentId()
	{
		return 60;
	}

	public override string GetDisplayName()
	{
		return "Attractor";
	}

	public override bool GetOffsetMode()
	{
		return false;
	}

	public override Vector4 GetActionRange()
	{
		return new Vector4(30.0f, 180.0f, 0.0f, -1.0f);
	}

	protected override int[] GetLevelTable()
	{
		return new int[5]{5, 9999, 9999, 9999, 9999};
	}
}
