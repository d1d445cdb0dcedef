/*
 * Sweeps a fan of seven damaging beams while toggled on, paced by a sound clip. TriggerOn only
 * flips itsFireFlag. Update turns the beams on when it sees the flag, and after the flag drops it
 * keeps them until the audio sample position wraps back. Each beam raycasts every frame, damages
 * through DamageDetector and moves its own hit particles to the contact point.
 */
using UnityEngine;

/*****************************************************************************
 Script for ARMWhiskerbeam.
 *****************************************************************************/

public class ArmWhiskerbeamAction : ArmamentAction {
	private Color itsEndColor = new Color(1f,0.8f,0f,0.4f);
	[SerializeField]
	private float itsBeamRange;
	[SerializeField]
	private float itsBeamPower;

	private static readonly Vector3 itsLocalOrigin = new Vector3(0f,-0.2f,0f);

	private AudioSource itsAudio;
	private int itsAudioSize;
	private int itsAudioCurrent;

	private static readonly int itsBeamCount = 7;
	private Transform[] itsBeamTransform;
	private LineRenderer[] itsBeamRenderer;
	private Transform[] itsHitTransform;
	private ParticleSystem[] itsHitEmitter;

	private float itsPowerRate = 1f;
	private float itsLuckShift = 1f;
	private float itsActualPower;
	private bool itsFireFlag;
	private bool itsBeamFlag;

	protected override void SetupArmament() {
		itsAudio = GetComponent<AudioSource>();
		// The clip length in samples sets the period of the colour pulse in Update.
		itsAudioSize = itsAudio.clip.samples;
		itsActualPower = itsBeamPower;
	}

	protected override void StartArmament() {
		Transform theBeamTransform = itsTransform.Find("BeamRenderer");
		GameObject theBeamPrefab = theBeamTransform.gameObject;
		Vector3 thePosition = theBeamTransform.position;
		itsBeamTransform = new Transform[itsBeamCount];
		itsBeamRenderer = new LineRenderer[itsBeamCount];
		itsHitTransform = new Transform[itsBeamCount];
		itsHitEmitter = new ParticleSystem[itsBeamCount];
		for(int theCount = 0; theCount < itsBeamCount; theCount++) {
			if(theCount == 0) {
				// Beam 0 reuses the existing BeamRenderer child, and the other six are copies of
				// it.
				itsBeamTransform[theCount] = theBeamTransform;
			}
			else {
				itsBeamTransform[theCount] = Instantiate(theBeamPrefab,thePosition,Quaternion.identity,itsTransform).transform;
			}
			// Angles run (i − 3) × 20, giving −60 to +60 degrees in 20 degree steps, with beam 3
			// unrotated.
			itsBeamTransform[theCount].localRotation = Quaternion.Euler(0f,0f,(theCount-3)*20);
			itsBeamRenderer[theCount] = itsBeamTransform[theCount].GetComponent<LineRenderer>();
			itsBeamRenderer[theCount].endColor = itsEndColor;
			itsHitTransform[theCount] = itsBeamTransform[theCount].Find("HitEmitter");
			itsHitEmitter[theCount] = itsHitTransform[theCount].GetComponent<ParticleSystem>();
		}

		SetPowerRate(itsRuntimeLevel);
	}

	private void Update() {
		if(itsBeamFlag) {
			int theAudioTime = itsAudio.timeSamples;
			// A sample position lower than last frame's means the clip has wrapped; only then, and
			// only if firing has stopped, are the beams shut down.
			if(theAudioTime < itsAudioCurrent && !itsFireFlag) {
				itsBeamFlag = false;
				itsAudio.Stop();
				for(int theCount = 0; theCount < itsBeamCount; theCount++) {
					itsBeamRenderer[theCount].enabled = false;
					if(itsHitEmitter[theCount].isPlaying) ParticleSystemUtil.StopAndClear(itsHitEmitter[theCount],true);
				}
			}
			itsAudioCurrent = theAudioTime;

			if(itsBeamFlag) {
				Vector3 theOrigin = itsTransform.TransformPoint(itsLocalOrigin);
				// The start alpha follows one cosine cycle per clip: 0.41 at the start of the clip
				// and 0.99 halfway through.
				float theColorRate = 0.7f - Mathf.Cos(Mathf.PI*2*itsAudioCurrent/itsAudioSize)*0.29f;
				for(int theCount = 0; theCount < itsBeamCount; theCount++) {
					itsBeamRenderer[theCount].startColor = new Color(1f,0.8f,0f,theColorRate);
					if(Physics.Raycast(theOrigin,itsBeamTransform[theCount].up,out RaycastHit theHitInfo,itsBeamRange,itsTargetLayer)) {
						DamageDetector theDamageDetector = theHitInfo.collider.GetComponent<DamageDetector>();
						// Damage lands every frame the beam stays on the target, aimed along the
						// origin-to-hit direction.
						if(theDamageDetector) { theDamageDetector.HitRadius(itsActualPower * (theHitInfo.point-theOrigin).normalized,1,false); }
						itsHitTransform[theCount].position = theHitInfo.point;
						if(!itsHitEmitter[theCount].isPlaying) itsHitEmitter[theCount].Play();
					}
					else {
						// A missing beam stops and clears its hit particles.
						if(itsHitEmitter[theCount].isPlaying) ParticleSystemUtil.StopAndClear(itsHitEmitter[theCount],true);
					}
				}
			}
		}
		else if(itsFireFlag) {
			itsBeamFlag = true;
			itsAudio.Play();
			// The sample position is reset so the first wrap check compares against zero.
			itsAudioCurrent = 0;
			foreach(LineRenderer theRenderer in itsBeamRenderer) {
				theRenderer.enabled = true;
			}
		}
	}

	private void SetPowerRate(float theValue) {
		// The level rate is clamped to 0.5..10 and multiplied with base power and luck; level 2
		// with luck 10 gives base × 2 × 1.1.
		itsPowerRate = Mathf.Clamp(theValue,0.5f,10f);
		itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
	}

	private void SetLuckLevel(int theLevel) {
		itsLuckShift = 1f + theLevel * 0.01f;
		itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
	}

	protected override void TriggerOn() {
		if(itsFireFlag) {
			itsFireFlag = false;
			SendBusySignal(false);
		}
		else {
			itsFireFlag = true;
			SendBusySignal(true);
		}
	}

	protected override void TriggerOut() {
		if(itsFireFlag) {
			itsFireFlag = false;
			SendBusySignal(false);
		}
	}

	public override bool GetStatus() { return itsFireFlag; }
	public override int GetArmamentId() { return 47; }
	public override string GetDisplayName() { return "Whiskerbeam"; }
	public override Vector4 GetActionRange() { return new Vector4(itsBeamRange,30f,0f,-1f); }
	protected override int[] GetLevelTable() { return new int[] { 5, 15, 50, 150, 500 }; }
}
