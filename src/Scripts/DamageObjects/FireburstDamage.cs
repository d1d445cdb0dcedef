using UnityEngine;
/// <summary>
/// Deals radius damage at each particle contact. It also spawns a copy of its child "HitEmitter"
/// just off the struck surface. The copy carries its own RadiusDamage, given the same power rate,
/// and its sound and particles are started at once. Copies are placed under the enemy space of
/// BattleFieldController, so they outlive this emitter.
/// </summary>
public class FireburstDamage : MonoBehaviour, INeedMainObjectId {
	[SerializeField] float	itsPower;
	private Transform	itsTransform;
	private ParticleSystem	itsParticleSystem;
	private GameObject	itsHitEmitter;
	private int	itsMainObjectId;
	private float itsPowerRate = 1;
	private float	itsLuckShift = 1;
	private float	itsActualPower;
	private void Awake()
	{
		itsTransform = transform;
		itsParticleSystem = GetComponent<ParticleSystem>();
		itsActualPower = itsPower * itsPowerRate * itsLuckShift;
	}
	private void Start()
	{
		// The template child is found in Start, so a SetPowerRate call made earlier only updates
		// the strength and not the template.
		itsHitEmitter = itsTransform.Find("HitEmitter").gameObject;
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
					Vector3	itsCollisionPos = itsParticleCollisions[n].intersection;
					// The spawn point sits 0.3 units out along the surface normal, so the
					// secondary burst starts outside the struck collider.
					Vector3	itsHitPos = itsCollisionPos + itsParticleCollisions[n].normal * 0.3f;
					if (itsDamageDetector) {
						if (itsDamageDetector.RefMainObjectId() != itsMainObjectId) {
							itsDamageDetector.HitRadius(itsActualPower * (itsCollisionPos - itsEmitterPos).normalized);
						} else {
							LogHandler.DisplayLog("FireburstDamage: Self hit");
						}
					}
					// A copy is spawned for every collision event, whether or not the struck
					// collider has a DamageDetector.
					GameObject	itsNewHitEmitter = Instantiate(itsHitEmitter, itsHitPos, Quaternion.identity, BattleFieldController.itsEnemySpace);
					// Each copy receives the current rate directly, whatever the template holds.
					itsNewHitEmitter.GetComponent<RadiusDamage>().SetPowerRate(itsPowerRate);
					itsNewHitEmitter.GetComponent<AudioSource>().Play();
					itsNewHitEmitter.GetComponent<ParticleSystem>().Play();
				}
			}
		}
	}
	public void SetPowerRate(float theValue)
	{
		// The rate is clamped to 0.5–10 and passed on to the template's RadiusDamage once Start
		// has found it.
		itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10);
		itsActualPower = itsPower * itsPowerRate * itsLuckShift;
		if (itsHitEmitter) {
			itsHitEmitter.GetComponent<RadiusDamage>().SetPowerRate(itsPowerRate);
		}
	}
	private void SetLuckLevel(int theLevel)
	{
		itsLuckShift = 1 + theLevel * 0.01f;
		itsActualPower = itsPower * itsPowerRate * itsLuckShift;
	}
	public void SetMainObjectId(int theValue) { itsMainObjectId = theValue; }
}
