/*
 * Pushes any DamageDetector struck by this particle system along the emitter's up axis, with a
 * fixed power. There is no self-hit check and no scaling by contact point.
 */
using UnityEngine;
public class KickerDamage : MonoBehaviour {
	[SerializeField] float	itsPower;
	private Transform	itsTransform;
	private void Awake()
	{
		itsTransform = transform;
	}
	private void OnParticleCollision(GameObject theTarget)
	{
		DamageDetector	itsDamageDetector = theTarget.GetComponent<DamageDetector>();
		if (itsDamageDetector) {
			// Each collision callback gives one push, however many particles hit in that call.
			itsDamageDetector.HitForce(itsPower * itsTransform.up);
		}
	}
}
