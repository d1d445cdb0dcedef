/*
 * Turns collisions, blasts and radius hits on one part into damage for the nearest ancestor
 * LifeManager, and into pushes on that ancestor's ThrustMotor. Start walks up the parents to find
 * the LifeManager and the first ancestor marked IBattleObjectMark. That ancestor's instance id
 * identifies the body, so collisions between parts of the same body are ignored. Each hit has
 * defence B subtracted, is divided by defence A and is scaled by the luck factor; granule hits are
 * also scaled by frame time and granule count. A scapegoat detector, when set, takes hits instead,
 * and piercing radius hits are split between the two.
 */
using UnityEngine;

public class DamageDetector : MonoBehaviour {
    public enum enumDamageType { NONE, IMPACT, BLAST, RADIUS }

    [SerializeField] private bool       isMainBody;
    [SerializeField] private GameObject itsImpactEffect;
    [SerializeField] private float      itsImpactSens;
    [SerializeField] private float      itsImpactDefenceA;
    [SerializeField] private float      itsImpactDefenceB;
    [SerializeField] private float      itsBlastDefenceA;
    [SerializeField] private float      itsBlastDefenceB;
    [SerializeField] private float      itsRadiusDefenceA;
    [SerializeField] private float      itsRadiusDefenceB;

    private Transform       itsTransform;
    private LifeManager     itsLifeManager;
    private ThrustMotor     itsThrustMotor;
    /// <summary>
    /// Set through SetScapegoat; while non-null, hits are forwarded to it.
    /// </summary>
    private DamageDetector  itsScapegoat     = null;
    private GameObject      itsMainObject    = null;
    private int             itsMainObjectId  = 0;
    /// <summary>
    /// Share of a piercing radius hit that this detector keeps before passing the rest on; clamped
    /// to 0–1.
    /// </summary>
    private float           itsPierceAffect  = 1f;
    /// <summary>
    /// Damage multiplier set by SetLuckLevel; 1 leaves damage unchanged.
    /// </summary>
    private float           itsLuckShift     = 1f;

    private void Awake () {
        itsTransform = transform;
    }

    private void Start () {
        // The walk stops at the first marked ancestor, so a LifeManager higher up than that
        // ancestor is never found.
        for (Transform t = transform.parent; t; t = t.parent) {
            if (itsLifeManager == false) {
                itsLifeManager = t.GetComponent<LifeManager>();
                if (itsLifeManager)
                    itsThrustMotor = t.GetComponent<ThrustMotor>();
            }

            if (t.GetComponent<IBattleObjectMark>() != null) {
                itsMainObject = t.gameObject;
                itsMainObjectId = itsMainObject.GetInstanceID();
                break;
            }
        }

        // A zero id means no marked ancestor was found.
        if (itsMainObjectId == 0) LogHandler.DisplayLog("No MainObject (" + gameObject.name + ")");
        if (itsLifeManager == false) LogHandler.DisplayLog("No LifeManager (" + gameObject.name + ")");
    }

    private void OnCollisionEnter (Collision theCollision) {
        Rigidbody theRigidbody = theCollision.rigidbody;

        if (theRigidbody != null) {
            DamageDetector theDamageDetector = theRigidbody.GetComponent<DamageDetector>();

            if (theDamageDetector != null) {
                // A hit from another detector counts only when it belongs to a different main
                // object. Bodies without a detector always count, and collisions with no rigidbody
                // are ignored.
                if (theDamageDetector.RefMainObjectId() != itsMainObjectId) HitImpact(theCollision);
            } else
                HitImpact(theCollision);
        }
    }

    public void HitImpact (Collision theCollision) {
        if (itsScapegoat != null) { itsScapegoat.HitImpact(theCollision); return; }

        // Impact is relative speed times the other body's mass. For example, speed 10 and mass 2
        // give 20; with defence B 5 and A 3 the damage is (20-5)/3 = 5 before luck.
        float theImpact = theCollision.relativeVelocity.magnitude * theCollision.rigidbody.mass;
        float theDamage = theImpact - itsImpactDefenceB;

        // One effect is spawned per contact point, whether or not the hit gets past the defence.
        if (itsImpactEffect != null && itsImpactSens < theImpact) MakeImpactEffect(theCollision);

        if (0f < theDamage) RaiseDamage(theDamage / itsImpactDefenceA * itsLuckShift, enumDamageType.IMPACT);
    }

    private void MakeImpactEffect (Collision theCollision) {
        GameObject theEffect = null;
        ContactPoint[] theContactPoints = theCollision.contacts;
        Vector3 theTargetPoint = itsTransform.position;
        Vector3 pos;
        Quaternion rot;

        foreach (ContactPoint theContactPoint in theContactPoints) {
            pos = theContactPoint.point;
            // Each effect faces outward from this object's position through its contact point.
            rot = Quaternion.LookRotation(pos - theTargetPoint);

            theEffect = Instantiate(itsImpactEffect, pos, rot, itsTransform);
            theEffect.layer = gameObject.layer;
            theEffect.GetComponent<ArmourorbDamage>()?.SetImpactTarget(theCollision.gameObject);
        }
    }

    public void HitBlast (Vector3 thePower, int theGranuleCount = 0) {
        if (itsScapegoat != null) { itsScapegoat.HitBlast(thePower, theGranuleCount); return; }

        float theDamage = thePower.magnitude - itsBlastDefenceB;

        if (0f < theDamage) {
            // A granule hit acts as a rate per second: damage is multiplied by frame time and
            // granule count.
            if (0 < theGranuleCount)
                theDamage *= Time.deltaTime * theGranuleCount;

            RaiseDamage(theDamage / itsBlastDefenceA * itsLuckShift, enumDamageType.BLAST);
        }

        // The push is applied even when the damage does not pass the defence; it is 20 times the
        // power and is scaled per frame for granule hits.
        if (itsThrustMotor) {
            if (0 < theGranuleCount)
                itsThrustMotor.AddExternalForce(thePower * 20f * Time.deltaTime * theGranuleCount);
            else
                itsThrustMotor.AddExternalForce(thePower * 20f);
        }
    }

    public void HitRadius (Vector3 thePower, int theGranuleCount = 0, bool thePiercingFlag = false) {
        if (itsScapegoat != null) {
            // For example, power 10 with pierce 0.3 puts 3 on this detector, less its own defence
            // B, and forwards the vector scaled by 0.7 to the scapegoat. With pierce 1 nothing is
            // forwarded.
            if (thePiercingFlag) {
                float theSourcePower = thePower.magnitude;
                float thePierce = theSourcePower * itsPierceAffect;
                float theRemain = theSourcePower - thePierce;
                float theDamage = thePierce - itsRadiusDefenceB;

                if (0f < theDamage) {
                    if (0 < theGranuleCount)
                        theDamage *= Time.deltaTime * theGranuleCount;

                    RaiseDamage(theDamage / itsRadiusDefenceA * itsLuckShift, enumDamageType.RADIUS);
                }

                if (0f < theRemain) { itsScapegoat.HitRadius(thePower * (theRemain / theSourcePower), theGranuleCount, thePiercingFlag); return; }
            } else {
                itsScapegoat.HitRadius(thePower, theGranuleCount, thePiercingFlag);
                return;
            }
        } else {
            float theDamage = thePower.magnitude - itsRadiusDefenceB;

            if (0f < theDamage) {
                if (0 < theGranuleCount)
                    theDamage *= Time.deltaTime * theGranuleCount;

                RaiseDamage(theDamage / itsRadiusDefenceA * itsLuckShift, enumDamageType.RADIUS);
            }
        }
    }

    private void RaiseDamage (float theDamage, enumDamageType theType) {
        if (itsLifeManager)
            itsLifeManager.AddDamage(theDamage, theType);
    }

    public void SetScapegoat (DamageDetector theScapegoat, float thePierceAffect) {
        itsScapegoat = theScapegoat;
        itsPierceAffect = Mathf.Clamp01(thePierceAffect);
    }

    public void HitForce (Vector3 thePower, int theGranuleCount = 0) {
        if (itsThrustMotor) {
            if (0 < theGranuleCount)
                itsThrustMotor.AddExternalForce(thePower * Time.deltaTime * theGranuleCount);
            else
                itsThrustMotor.AddExternalForce(thePower);
        }
    }

    public void HitTorque (float thePower, int theGranuleCount = 0) {
        if (itsThrustMotor) {
            if (0 < theGranuleCount)
                itsThrustMotor.AddExternalTorque(Vector3.forward * thePower * Time.deltaTime * theGranuleCount);
            else
                itsThrustMotor.AddExternalTorque(Vector3.forward * thePower);
        }
    }

    public void AddDrag (float theDrag, float theAdrag) {
        if (itsThrustMotor) {
            if (0f < theDrag) itsThrustMotor.AddExternalDragAdd(theDrag);
            if (0f < theAdrag) itsThrustMotor.AddExternalAdragAdd(theAdrag);
        }
    }

    public void SetImpactSens (float theValue) { itsImpactSens = theValue; }
    public void SetImpactDefenceA (float theValue) { itsImpactDefenceA = theValue; }
    public void SetBlastDefenceA (float theValue) { itsBlastDefenceA = theValue; }
    public void SetRadiusDefenceA (float theValue) { itsRadiusDefenceA = theValue; }

    public float RefImpactDefenceA () { return itsImpactDefenceA; }
    public float RefBlastDefenceA () { return itsBlastDefenceA; }
    public float RefRadiusDefenceA () { return itsRadiusDefenceA; }

    public void SetLuckLevel (int theLevel) {
        // Each luck level cuts damage by 1%; level 10 gives 0.9.
        itsLuckShift = 1f - theLevel * 0.01f;
    }

    public bool       RefMainBody ()     { return isMainBody;   }
    public GameObject RefMainObject ()   { return itsMainObject;}
    public int        RefMainObjectId () { return itsMainObjectId; }
}
