/*
 * A flare that flies forward, sticks to what it hits and, if the target has a DamageDetector,
 * pushes it and adds drag every frame. Update runs a phase machine. FIRE samples the root body's
 * velocity, and START moves the flare while it is still parented, passing through parts with the
 * same main object id. MOVE flies free for up to 1.02 s, HIT picks STICK or DUMMY, and END
 * destroys the flare once. SetupShell should come before the first Update.
 */
using UnityEngine;

public class ClingflareController : MonoBehaviour {
	//********************************************************************
	private enum enumClingflarePhase {
		INIT, FIRE, START, MOVE, HIT, STICK, DUMMY, END, DESTROY
	};


	[SerializeField]
	private float itsSpeed;
	[SerializeField]
	private float itsPower;
	[SerializeField]
	private float itsDrag;
	[SerializeField]
	private float itsAdrag;

	private Transform itsTransform;
	private AudioSource itsAudio;
	
	private Vector2 itsInitialVelocity;
	private float itsStartTime;
	private float itsHitTime;
	private DamageDetector itsStickTarget;
	private float itsPowerRate = 1.0f;
	private float itsLuckShift = 1.0f;
	private float itsActualPower;

	private int itsMainObjectId;

	private enumClingflarePhase itsFirePhase;
	
	//********************************************************************
	void Awake()
	{
		itsTransform = transform;
		itsAudio = GetComponent<AudioSource>();
		
		// This power is used if SetupShell is never called.
		itsActualPower = itsPower;
		
		itsStartTime = Time.time;
	}

	//--------------------------------------------------------------------
	void Start ()
	{
		itsTransform.Find("EffectEmitter").gameObject.layer = gameObject.layer;
		itsTransform.Find("FlareEmitter").gameObject.layer = gameObject.layer;
		
		// Until this runs the phase is INIT, which has no case, so Update does nothing.
		itsFirePhase = enumClingflarePhase.FIRE;
	}

	//--------------------------------------------------------------------
	void Update ()
	{
		RaycastHit theHit;
		
		float theDuration = Time.time - itsStartTime;
		Vector2 theDragVelocity;
		
		switch( itsFirePhase ) {
		case enumClingflarePhase.FIRE:
			// The root Rigidbody's velocity, cut down to x and y, is mixed in during MOVE.
			Rigidbody body = itsTransform.root.GetComponent<Rigidbody>(); 
			if( body ) {
				itsInitialVelocity = body.linearVelocity;
			} else {
				itsInitialVelocity = Vector2.zero;
			}
			
			// The timer restarts here, so START and MOVE durations count from the first Update.
			itsStartTime = Time.time;
			itsFirePhase = enumClingflarePhase.START;
			break;
		
		case enumClingflarePhase.START:
			// The ray is twice this frame's travel, so a hit is found before the flare passes it.
			if( Physics.Raycast(itsTransform.position, itsTransform.up, out theHit, itsSpeed*2.0f*Time.deltaTime ) ) {
				itsStickTarget = theHit.collider.GetComponent<DamageDetector>();
				// During START, colliders without a detector or with the same main object id are
				// flown through.
				if( itsStickTarget && itsStickTarget.RefMainObjectId() != itsMainObjectId ) {
					itsAudio.Play();
					itsTransform.position = theHit.point;
					itsTransform.parent = theHit.collider.transform;
					itsFirePhase = enumClingflarePhase.HIT;
				} else {
					itsTransform.Translate( 0.0f, itsSpeed * Time.deltaTime, 0.0f );
					if( 0.05f < theDuration ) {
						// After 0.05 s the flare detaches and moves in world space for MOVE.
						itsTransform.parent = null;
						itsFirePhase = enumClingflarePhase.MOVE;
					}
				}
			} else {
				itsTransform.Translate( 0.0f, itsSpeed * Time.deltaTime, 0.0f );
				if( 0.05f < theDuration ) {
					itsTransform.parent = null;
					itsFirePhase = enumClingflarePhase.MOVE;
				}
			}
			break;
		
		case enumClingflarePhase.MOVE:
			// From MOVE on, any hit sticks. A collider with no detector leads to DUMMY.
			if( Physics.Raycast(itsTransform.position, itsTransform.up, out theHit, itsSpeed*2.0f*Time.deltaTime ) ) {
				itsStickTarget = theHit.collider.GetComponent<DamageDetector>();
				itsAudio.Play();
				itsTransform.position = theHit.point;
				itsTransform.parent = theHit.collider.transform;
				itsFirePhase = enumClingflarePhase.HIT;
			} else {
				// The inherited velocity fades: at 0.2 s it is halved (1 + 0.2 × 5 = 2), and at 1
				// s it is a sixth.
				theDragVelocity = itsInitialVelocity / (1.0f + theDuration*5.0f);
				itsTransform.Translate( ( itsTransform.up * itsSpeed + (Vector3)theDragVelocity) * Time.deltaTime, Space.World );
				if( 1.02f < theDuration ) {
					itsFirePhase = enumClingflarePhase.END;
				}
			}
			break;
		
		case enumClingflarePhase.HIT:
			itsHitTime = Time.time;
			
			if( itsStickTarget ) {
				itsFirePhase = enumClingflarePhase.STICK;
			} else {
				itsFirePhase = enumClingflarePhase.DUMMY;
			}
			break;

		case enumClingflarePhase.STICK:
			// Pushes every frame along the line from the flare to the target's centre, with size
			// itsActualPower. Parented to the collider, the flare moves with it.
			itsStickTarget.HitRadius(
				itsActualPower * ( itsStickTarget.transform.position-itsTransform.position ).normalized,
				1,
				true
			);
			
			itsStickTarget.AddDrag(
				itsDrag,
				itsAdrag
			);

			if( 1800.0f < Time.time-itsHitTime ) {
				itsFirePhase = enumClingflarePhase.END;
			}
			break;
		
		case enumClingflarePhase.DUMMY:
			// A flare stuck to a collider with no detector stays for 5 s.
			if( 5.0f < Time.time-itsHitTime ) {
				itsFirePhase = enumClingflarePhase.END;
			}
			break;
		
		case enumClingflarePhase.END:
			GameObject.Destroy( gameObject );
			// DESTROY has no case, so Destroy is asked for only once.
			itsFirePhase = enumClingflarePhase.DESTROY;
			break;
		}
	}

	//--------------------------------------------------------------------
	void OnDisable()
	{
		// Disabling before END also destroys the flare; at END or later, Destroy has already been
		// asked for.
		if( itsFirePhase < enumClingflarePhase.END ) {
			GameObject.Destroy( gameObject );
		}
	}
	
	//********************************************************************
	public void SetupShell( int theLevel, int theLuck, int theMainObjectId )
	{
		itsPowerRate = theLevel;
		itsLuckShift = 1.0f+theLuck*0.01f;
		// For example, itsPower 10, level 3 and luck 20 give 10 × 3 × 1.2 = 36.
		itsActualPower = itsPower * itsPowerRate * itsLuckShift;
		
		itsMainObjectId = theMainObjectId;
	}
}
