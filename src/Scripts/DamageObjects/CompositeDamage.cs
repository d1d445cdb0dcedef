using UnityEngine;
/// <summary>
/// Deals both radius and blast damage for every particle collision, skipping the emitter's own
/// object by main object id. Each strength has its own inspector value. Both share one power rate
/// and luck factor, and both are recalculated together whenever either is set.
/// </summary>
public class CompositeDamage : MonoBehaviour, INeedMainObjectId {
	[SerializeField] float itsRadiusPower;
	[SerializeField] float itsBlastPower;
	[SerializeField] bool	isSelfHit;
	private Transform	itsTransform;
	private ParticleSystem	itsParticleSystem;
	private int	itsMainObjectId;
	private float itsPowerRate = 1;
	private float	itsLuckShift = 1;
	private float itsActualRadius;
	private float itsActualBlast;
	private void Awake()
	{
		itsTransform = transform;
		itsParticleSystem = GetComponent<ParticleSystem>();
		itsActualRadius = itsRadiusPower;
		itsActualBlast = itsBlastPower;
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
							// One direction, from the emitter to the contact, is used for both
							// hits, so the two always push the same way.
							Vector3	itsDirection = (itsCollisionPos - itsEmitterPos).normalized;
							itsDamageDetector.HitRadius(itsActualRadius * itsDirection);
							// Radius damage is applied before blast damage for each contact.
							itsDamageDetector.HitBlast(itsActualBlast * itsDirection);
						} else {
							LogHandler.DisplayLog("CompsiteDamage: Self hit");
						}
					}
				}
			}
		}
	}
	public void SetPowerRate(float theValue)
	{
		// The clamp keeps the rate in 0.5–10. For example, radius 4, blast 6, rate 1.5 and luck
		// level 10 give 6.6 and 9.9.
		itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10);
		itsActualRadius = itsRadiusPower * itsPowerRate * itsLuckShift;
		itsActualBlast = itsBlastPower * itsPowerRate * itsLuckShift;
	}
	public void SetLuckLevel(int theLevel)
	{
		// Luck adds 1% per level to both strengths.
		itsLuckShift = 1 + theLevel * 0.01f;
		itsActualRadius = itsRadiusPower * itsPowerRate * itsLuckShift;
		itsActualBlast = itsBlastPower * itsPowerRate * itsLuckShift;
	}
	public void SetMainObjectId(int theValue)
	{
		// With isSelfHit set, the id stays at its default and the emitter can hit its own object.
		if (!isSelfHit) {
			itsMainObjectId = theValue;
		}
	}
}
