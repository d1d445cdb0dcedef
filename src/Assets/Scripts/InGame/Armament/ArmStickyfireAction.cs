/*
 * Fires one sticky shell per trigger press and then holds a 0.45 second cooldown. TriggerOn sets
 * itsFireFlag and starts FireSequence, which clears the flag at its end, so presses during a shot
 * are ignored.
 */
using System.Collections;
using UnityEngine;

/*****************************************************************************
 Script for ARMStickyfire.
 *****************************************************************************/

public class ArmStickyfireAction : ArmamentAction {
	[SerializeField]
	private GameObject itsStickyfirePrefab;

	private AudioSource itsAudio;
	private int itsLuckLevel;

	private bool itsFireFlag;

	protected override void SetupArmament() {
		itsAudio = GetComponent<AudioSource>();
	}

	protected override void TriggerOn() {
		if(!itsFireFlag) {
			itsFireFlag = true;
			SendBusySignal(true);
			StartCoroutine(FireSequence());
		}
	}

	private IEnumerator FireSequence() {
		// Holds the shot for as long as a collider lies within one unit along the up direction,
		// and fires once that space is clear.
		yield return new WaitWhile(delegate { return Physics.Raycast(itsTransform.position,itsTransform.up,out RaycastHit theHitinfo,1f); });

		itsAudio.Play();
		GameObject theShell = Instantiate(itsStickyfirePrefab,itsTransform.position,itsTransform.rotation,itsTransform);
		StickyfireController theController = theShell.GetComponent<StickyfireController>();
		// The shell is parented to the launcher and takes its layer; SetupShell then receives the
		// runtime level, luck level and owner id.
		theShell.layer = gameObject.layer;
		theController.SetupShell(itsRuntimeLevel,itsLuckLevel,itsMainObjectId);

		yield return new WaitForSeconds(0.45f);
		itsFireFlag = false;
		SendBusySignal(false);
	}

	private void SetLuckLevel(int theLevel) { itsLuckLevel = theLevel; }
	public override bool GetStatus() { return itsFireFlag; }
	public override int GetArmamentId() { return 59; }
	public override string GetDisplayName() { return "Stickyfire"; }
	public override Vector4 GetActionRange() { return new Vector4(50f,0f,1.35f,0.5f); }
	protected override int[] GetLevelTable() { return new int[] { 5, 15, 50, 150, 500 }; }
}
