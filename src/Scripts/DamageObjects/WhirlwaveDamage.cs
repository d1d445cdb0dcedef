using UnityEngine;
/// <summary>
/// For each particle contact, deals radius damage outward from the emitter and also a spin through
/// HitTorque. The emitter's own object, matched by main object id, is skipped. Only the radius
/// strength is scaled by the power rate and luck. The torque power is applied exactly as set in the
/// inspector.
/// </summary>
public class WhirlwaveDamage : MonoBehaviour, INeedMainObjectId {
	[SerializeField] float itsRadiusPower;
	[SerializeField] float itsTorquePower;
	private Transform	itsTransform;
	private ParticleSystem	itsParticleSystem;
	private int	itsMainObjectId;
	private float itsPowerRate = 1;
	private float	itsLuckShift = 1;
	private float itsActualPower;
	private void Awake()
	{
		itsTransform = transform;
		itsParticleSystem = GetComponent<ParticleSystem>();
		itsActualPower = itsRadiusPower;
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
							Vector3 itsCollisionPos = itsParticleCollisions[n].intersection;
							Vector3	itsDirection = (itsCollisionPos - itsEmitterPos).normalized;
							itsDamageDetector.HitRadius(itsActualPower * itsDirection);
							// The torque is the same for every contact and is not changed by the
							// rate or luck.
							itsDamageDetector.HitTorque(itsTorquePower);
						} else {
							LogHandler.DisplayLog("WhirlwaveDamage: Self hit");
						}
					}
				}
			}
		}
	}
	public void SetPowerRate(float theValue)
	{
		// The clamp keeps the rate in 0.5–10, and only the radius strength is recalculated.
		itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10);
		itsActualPower = itsRadiusPower * itsPowerRate * itsLuckShift;
	}
	public void SetLuckLevel(int theLevel)
	{
		// Each luck level adds 1% to the radius strength. For example, level 30 gives 1.3.
		itsLuckShift = 1 + theLevel * 0.01f;
		itsActualPower = itsRadiusPower * itsPowerRate * itsLuckShift;
	}
	public void SetMainObjectId(int theValue) { itsMainObjectId = theValue; }
}
