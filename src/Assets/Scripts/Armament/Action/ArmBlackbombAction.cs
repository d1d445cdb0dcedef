/*
 * Fires two shells at once, splayed 15 degrees to either side of local up, after checking that
 * neither path is blocked close by. A clear check starts FireSequence, which spawns both shells
 * under the enemy space, launches them and holds the busy state for 0.7 seconds. A blocked check
 * only runs BlockSequence, a busy pause of 0.25 seconds with no shot. The shell level comes from
 * the runtime level and the luck level from SetLuckLevel.
 */
using UnityEngine;
using System.Collections;

public class ArmBlackbombAction : ArmamentAction
{
	[SerializeField]
	private GameObject itsBlackbombPrefab;

	private static readonly Vector3 itsFirePointL = new Vector3(-0.5f, 1.2f, 0.0f);
	private static readonly Vector3 itsFirePointR = new Vector3(0.5f, 1.2f, 0.0f);
	/// <summary>
	/// Unit vectors at 15 degrees off local up (sine 0.25882, cosine 0.96593), matching the 15
	/// degree rotation given to each shell.
	/// </summary>
	private static readonly Vector3 itsFireDirectionL = new Vector3(-0.25882f, 0.96593f, 0.0f);
	private static readonly Vector3 itsFireDirectionR = new Vector3(0.25882f, 0.96593f, 0.0f);
	/// <summary>
	/// At 155 this gives about 40.1 sideways and 149.7 along local up.
	/// </summary>
	private static readonly Vector3 itsFireVelocityL = itsFireDirectionL * 155.0f;
	private static readonly Vector3 itsFireVelocityR = itsFireDirectionR * 155.0f;

	private Rigidbody itsMainRigidbody;
	private AudioSource itsAudio;
	/// <summary>
	/// Stays 1 until StartArmament copies the runtime level.
	/// </summary>
	private int itsShellLevel = 1;
	private int itsLuckLevel;
	private bool itsFireFlag;

	protected override void SetupArmament()
	{
		itsAudio = GetComponent<AudioSource>();
	}

	protected override void StartArmament()
	{
		itsMainRigidbody = itsMainObject?.GetComponent<Rigidbody>();
		itsShellLevel = itsRuntimeLevel;
	}

	protected override void TriggerOn()
	{
		if(!itsFireFlag)
		{
			itsFireFlag = true;
			SendBusySignal(true);

			// Each ray starts one local unit behind the pivot along its direction and runs for
			// 3.5, so anything within about 2.5 units ahead of the pivot on either side blocks the
			// shot.
			if(!Physics.Raycast(itsTransform.TransformPoint(-itsFireDirectionL), itsTransform.TransformDirection(itsFireDirectionL), 3.5f))
			{
				if(!Physics.Raycast(itsTransform.TransformPoint(-itsFireDirectionR), itsTransform.TransformDirection(itsFireDirectionR), 3.5f))
				{
					StartCoroutine(FireSequence());
				}
				else
				{
					StartCoroutine(BlockSequence());
				}
			}
			else
			{
				StartCoroutine(BlockSequence());
			}
		}
	}

	private IEnumerator BlockSequence()
	{
		yield return new WaitForSeconds(0.25f);
		itsFireFlag = false;
		SendBusySignal(false);
	}

	private IEnumerator FireSequence()
	{
		Vector3 theFirePointL = itsTransform.TransformPoint(itsFirePointL);
		Vector3 theFirePointR = itsTransform.TransformPoint(itsFirePointR);
		GameObject theShellL = Object.Instantiate(itsBlackbombPrefab, theFirePointL, itsTransform.rotation, BattleFieldController.itsEnemySpace);
		GameObject theShellR = Object.Instantiate(itsBlackbombPrefab, theFirePointR, itsTransform.rotation, BattleFieldController.itsEnemySpace);
		CapsuleCollider theColliderL = theShellL.transform.Find("BlackbombShell").GetComponent<CapsuleCollider>();
		CapsuleCollider theColliderR = theShellR.transform.Find("BlackbombShell").GetComponent<CapsuleCollider>();
		// Shells inherit twice the unit's current velocity, or none when there is no main
		// Rigidbody.
		Vector3 theShellVelocity = (itsMainRigidbody) ? itsMainRigidbody.linearVelocity*2.0f : Vector3.zero;

		itsAudio.Play();
		// Keeps the two shells, which spawn one local unit apart, from colliding with each other.
		Physics.IgnoreCollision(theColliderL, theColliderR);
		theShellL.transform.Rotate(Vector3.forward, 15.0f);
		theShellR.transform.Rotate(Vector3.forward, -15.0f);
		theShellL.GetComponent<Rigidbody>().linearVelocity = theShellVelocity + itsTransform.TransformDirection(itsFireVelocityL);
		theShellR.GetComponent<Rigidbody>().linearVelocity = theShellVelocity + itsTransform.TransformDirection(itsFireVelocityR);
		theShellL.layer = gameObject.layer;
		theShellR.layer = gameObject.layer;
		theShellL.GetComponent<BlackbombController>().SetShellLevel(itsShellLevel, itsLuckLevel);
		theShellR.GetComponent<BlackbombController>().SetShellLevel(itsShellLevel, itsLuckLevel);

		yield return new WaitForSeconds(0.7f);
		itsFireFlag = false;
		SendBusySignal(false);
	}

	private void SetLuckLevel(int theLevel)
	{
		itsLuckLevel = theLevel;
	}

	public override bool GetStatus()
	{
		return itsFireFlag;
	}

	public override int GetArmamentId()
	{
		return 84;
	}

	public override string GetDisplayName()
	{
		return "Blackbomb";
	}

	public override Vector4 GetActionRange()
	{
		return new Vector4(50.0f, 15.0f, 0.4f, 0.75f);
	}

	protected override int[] GetLevelTable()
	{
		return new int[5]{5, 15, 50, 150, 500};
	}
}
