/*
 * A shield orb that hinges to its owner's parent body and sets its own damage detector as
 * scapegoat (factor 1.0) on the parent's other detectors. It pulses its alpha until the owner is
 * destroyed, then destroys itself. Awake caches the ShieldOrb and SubShield children, a copy of
 * the material and the base defences. SetShieldLevel rescales both detectors from those bases,
 * SetOwner turns Update on, and LifeCritical and LifeEnding only change the colour.
 */
using UnityEngine;

public class ShieldorbController : MonoBehaviour {
	//********************************************************************
	private Transform itsTransform;
	private GameObject itsOwner;
	
	private Transform itsBodyTransform;
	private Transform itsSubBodyTransform;
	private Material itsBodyMaterial;
	private Color itsBodyColor;
	private DamageDetector itsDamageDetector;
	private DamageDetector itsSubDamageDetector;
	private float itsImpactDefence;
	private float itsBlastDefence;
	private float itsRadiusDefence;
	
	private bool itsActiveFlag;

	//********************************************************************
	void Awake()
	{
		itsTransform = transform;
		itsBodyTransform = itsTransform.Find( "ShieldOrb" );
		itsSubBodyTransform = itsBodyTransform.Find( "SubShield" );
		// Renderer.material gives a copy for this object, and OnDestroy destroys it.
		itsBodyMaterial = itsBodyTransform.GetComponent<Renderer>().material;
		itsBodyColor = itsBodyMaterial.color;
		itsDamageDetector = itsBodyTransform.GetComponent<DamageDetector>();
		itsSubDamageDetector = itsSubBodyTransform.GetComponent<DamageDetector>();
		
		Physics.IgnoreCollision(
			itsBodyTransform.GetComponent<Collider>(),
			itsSubBodyTransform.GetComponent<Collider>()
		);
		
		// These base values stay fixed, so scaling never compounds.
		itsImpactDefence = itsDamageDetector.RefImpactDefenceA();
		itsBlastDefence = itsDamageDetector.RefBlastDefenceA();
		itsRadiusDefence = itsDamageDetector.RefRadiusDefenceA();
		
		Invoke( "DeleteStartNoise", 1.0f );
	}
	
	//--------------------------------------------------------------------
	void DeleteStartNoise()
	{
		GameObject.Destroy( itsTransform.Find("StartNoise").gameObject );
	}

	//--------------------------------------------------------------------
	void OnDestroy()
	{
		GameObject.Destroy( itsBodyMaterial );
	}

	//--------------------------------------------------------------------
	void Update ()
	{
		if( itsActiveFlag ) {
			if( itsOwner ) {
				// Alpha swings between 0.09 and 0.11 with a period of about 0.2 s. The colour
				// channels set by LifeCritical or LifeEnding are kept.
				itsBodyColor.a = 0.1f+Mathf.Sin(Time.time*31.416f)*0.01f;
				itsBodyMaterial.color = itsBodyColor;
			} else {
				itsActiveFlag = false;
				GameObject.Destroy( gameObject );
			}
		}
	}

	//********************************************************************
	public void SetLayer( int theLayer )
	{
		if( theLayer != gameObject.layer ) {
			// Only the root and the two shield bodies change, and other children keep their
			// layers.
			gameObject.layer = theLayer;
			itsBodyTransform.gameObject.layer = theLayer;
			itsSubBodyTransform.gameObject.layer = theLayer;
		}
	}

	//--------------------------------------------------------------------
	public void SetShieldLevel( int theLevel, int theLuck )
	{
		if( itsDamageDetector ) {
			// Level 2 with luck 4 gives 2 × 1.2 = 2.4 times the base, and luck 0 gives exactly the
			// level.
			float shieldRate = theLevel * ( 1.0f + theLuck*0.05f );
			
			itsDamageDetector.SetImpactDefenceA( itsImpactDefence * shieldRate );
			itsDamageDetector.SetBlastDefenceA( itsBlastDefence * shieldRate );
			itsDamageDetector.SetRadiusDefenceA( itsRadiusDefence * shieldRate );
			
			itsSubDamageDetector.SetImpactDefenceA( itsImpactDefence * shieldRate );
			itsSubDamageDetector.SetBlastDefenceA( itsBlastDefence * shieldRate );
			itsSubDamageDetector.SetRadiusDefenceA( itsRadiusDefence * shieldRate );
		}
	}

	//--------------------------------------------------------------------
	public void SetOwner( GameObject theOwner )
	{
		itsOwner = theOwner;
		// The owner must have a parent. A DummyBody parent gets no hinge, but its detectors still
		// get the scapegoat.
		Transform parent = itsOwner.transform.parent;
		if( parent.tag != "DummyBody" ) {
			GetComponent<HingeJoint>().connectedBody = parent.GetComponent<Rigidbody>();
		}

		if( itsDamageDetector ) {
			DamageDetector[] scripts = parent.GetComponentsInChildren<DamageDetector>();
			if( scripts != null ) {
				foreach( DamageDetector s in scripts ) {
					if( s != itsDamageDetector ) {
						s.SetScapegoat( itsDamageDetector, 1.0f );
					}
				}
			}
		}
		
		// Set last, so Update does no work before the owner is linked.
		itsActiveFlag = true;
	}

	//********************************************************************
	void LifeCritical()
	{
		itsBodyColor = new Color( 1.0f, 0.8f, 0.0f, 0.1f+Mathf.Sin(Time.time*31.416f)*0.01f );
		itsBodyMaterial.color = itsBodyColor;
	}
	
	//--------------------------------------------------------------------
	void LifeEnding()
	{
		itsBodyColor = new Color( 1.0f, 0.0f, 0.0f, 0.1f+Mathf.Sin(Time.time*31.416f)*0.01f );
		itsBodyMaterial.color = itsBodyColor;
	}
}
