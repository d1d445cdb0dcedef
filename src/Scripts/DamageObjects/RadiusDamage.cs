/*
 * Deals radius damage to every DamageDetector that the particles strike, directed from the emitter
 * to each contact point. Hits on the emitter's own object, matched by main object id, are only
 * logged. The piercing flag from the inspector is passed with every hit. Power is the inspector
 * value times a clamped power rate and a luck factor.
 */
using UnityEngine;
public class RadiusDamage : MonoBehaviour, INeedMainObjectId {
	[SerializeField] float	itsPower;
	[SerializeField] bool	isPiercing;
	[SerializeField] bool	isSelfHit;
	private Transform	itsTransform;
	private ParticleSystem	itsParticleSystem;
	private int	itsMainObjectId;
	private float	itsPowerRate = 1;
	private float	itsLuckShift = 1;
	private float	itsActualPower;
	private void Awake()
	{
		itsTransform = transform;
		itsParticleSystem = GetComponent<ParticleSystem>();
		itsActualPower = itsPower;
	}
	private void OnParticleCollision(GameObject theTarget)
	{
		ParticleCollisionEvent[]	itsParticleCollisions = ParticleCollisionUtil.GetEvents(itsParticleSystem, theTarget);
		if (itsParticleCollisions != null) {
			int	itsCollisionCount = itsParticleCollisions.Length;
			if (0 < itsCollisionCount) {
				Vector3	itsEmitterPos = itsTransform.position;
				for (int n = 0;n < itsCollisionCount;++n) {
					DamageDetector	itsDamageDetector = itsParticleCollisions[n].colliderComponent.GetComponent<DamageDetector>();
					if (itsDamageDetector) {
						if (itsDamageDetector.RefMainObjectId() != itsMainObjectId) {
							Vector3	itsCollisionPos = itsParticleCollisions[n].intersection;
							// The middle argument is always 0 here. isPiercing comes from the
							// inspector.
							itsDamageDetector.HitRadius(itsActualPower * (itsCollisionPos - itsEmitterPos).normalized, 0, isPiercing);
						} else {
							LogHandler.DisplayLog("RadiusDamage: Self hit");
						}
					}
				}
			}
		}
	}
	public void SetPowerRate(float theValue)
	{
		// The rate is clamped to 0.5–10. For example, power 8, rate 0.2 and luck level 0 give 8 *
		// 0.5 = 4.
		itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10);
		itsActualPower = itsPower * itsPowerRate * itsLuckShift;
	}
	public void SetLuckLevel(int theLevel)
	{
		// Luck adds 1% per level to the power.
		itsLuckShift = 1 + theLevel * 0.01f;
		itsActualPower = itsPower * itsPowerRate * itsLuckShift;
	}
	public void SetMainObjectId(int theValue)
	{
		// With isSelfHit set, the default id is kept, so the emitter can damage its own object.
		if (!isSelfHit) {
			itsMainObjectId = theValue;
		}
	}
}
