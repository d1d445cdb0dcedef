/*
 * Arms an impact-triggered burst: StartArmament clones the FireEmitter child once per mesh on the
 * unit's body, and each clone emits from that mesh's shape. TriggerOn toggles the armed state.
 * While armed, ImpactOccurred plays the sound and all clones, then ignores further impacts for 0.2
 * seconds via itsBusyFlag.
 */
using UnityEngine;

public class ArmBalsamshotAction : ArmamentAction
{
	private AudioSource itsAudio;
	private ParticleSystem[] itsEmitters = new ParticleSystem[0];
	private bool itsActiveFlag;
	private bool itsBusyFlag;

	protected override void SetupArmament()
	{
		itsAudio = GetComponent<AudioSource>();
	}

	protected override void StartArmament()
	{
		// Requires a parent; the mesh search uses the ThrustMotor's body when there is one, and
		// otherwise the whole parent hierarchy.
		ThrustMotor theThrustMotor = itsTransform.parent.GetComponent<ThrustMotor>();
		MeshFilter[] theMeshFilter;
		if(theThrustMotor)
		{
			theMeshFilter = theThrustMotor.RefBody().GetComponentsInChildren<MeshFilter>();
		}
		else
		{
			theMeshFilter = itsTransform.parent.GetComponentsInChildren<MeshFilter>();
		}

		int theEmitterCount = theMeshFilter.Length;
		if(0<theEmitterCount)
		{
			GameObject theFireEmitter = itsTransform.Find("FireEmitter").gameObject;
			// Set on the template before cloning so each copy carries the same power rate; with
			// three meshes, three emitters share it.
			theFireEmitter.GetComponent<RadiusDamage>().SetPowerRate(itsRuntimeLevel);

			itsEmitters = new ParticleSystem[theEmitterCount];
			GameObject theEmitter;
			for(int i=0; i<theEmitterCount; i++)
			{
				theEmitter = Object.Instantiate(theFireEmitter, itsTransform.position, itsTransform.rotation, itsTransform);
				ParticleSystemUtil.SetMesh(theEmitter.GetComponent<ParticleSystem>(), theMeshFilter[i].mesh);
				itsEmitters[i] = theEmitter.GetComponent<ParticleSystem>();
			}
			// With no meshes this block is skipped, the template stays and itsEmitters remains
			// empty, so impacts only play the sound.
			Object.Destroy(theFireEmitter);
		}
	}

	protected override void TriggerOn()
	{
		if(itsActiveFlag)
		{
			itsActiveFlag = false;
			SendBusySignal(false);
		}
		else
		{
			itsActiveFlag = true;
			SendBusySignal(true);
		}
	}

	protected override void TriggerOut()
	{
		if(itsActiveFlag)
		{
			itsActiveFlag = false;
			SendBusySignal(false);
		}
	}

	private void ImpactOccurred()
	{
		if(itsActiveFlag && !itsBusyFlag)
		{
			itsBusyFlag = true;

			itsAudio.Play();
			foreach(ParticleSystem theEmitter in itsEmitters)
			{
				theEmitter.Play();
			}

			Invoke(nameof(FireOut), 0.2f);
		}
	}

	private void FireOut()
	{
		itsBusyFlag = false;
	}

	public override bool GetStatus()
	{
		return itsActiveFlag;
	}

	public override int GetArmamentId()
	{
		return 89;
	}

	public override string GetDisplayName()
	{
		return "Balsamshot";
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
		return new int[5]{5, 15, 50, 150, 500};
	}
}
