using UnityEngine;
/// <summary>
/// Applies a pushing force, not damage, to each DamageDetector that this particle system strikes.
/// The push runs from the emitter toward each contact point. Hits on the emitter's own object,
/// matched by main object id, are only logged. Strength is the inspector power times a power rate,
/// and no luck factor is used.
/// </summary>
public class BlastPressure : MonoBehaviour, INeedMainObjectId {
	[SerializeField] float	itsPower;
	[SerializeField] bool	isSelfHit;
	private Transform	itsTransform;
	private ParticleSystem	itsParticleSystem;
	private int	itsMainObjectId;
	private float	itsPowerRate = 1;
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
							// The force points outward from the emitter, with a fixed size of
							// itsActualPower for each contact.
							itsDamageDetector.HitForce(itsActualPower * (itsCollisionPos - itsEmitterPos).normalized);
						} else {
							LogHandler.DisplayLog("BlastPressure: Self hit");
						}
					}
				}
			}
		}
	}
	public void SetPowerRate(float theValue)
	{
		// The rate is clamped to 0.5–10, so rate 20 acts as 10.
		itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10);
		itsActualPower = itsPower * itsPowerRate;
	}
	public void SetMainObjectId(int theValue)
	{
		// isSelfHit keeps the default id, which lets the emitter push its own object.
		if (!isSelfHit) {
			itsMainObjectId = theValue;
		}
	}
}
