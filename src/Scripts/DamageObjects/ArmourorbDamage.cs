/*
 * Deals radius damage to one given target, pushing from this object toward the target. Power is
 * scaled by the thorn rate of the ArmourorbController two levels up the hierarchy.
 */
using UnityEngine;
public class ArmourorbDamage : MonoBehaviour {
	[SerializeField] float	itsPower;
	public void SetImpactTarget(GameObject theTarget)
	{
		DamageDetector	itsDamageDetector = theTarget.GetComponent<DamageDetector>();
		if (itsDamageDetector) {
			Transform	itsTransform = transform;
			float	itsActualPower = itsPower * itsTransform.parent.parent.GetComponent<ArmourorbController>().RefThornRate();
			itsDamageDetector.HitRadius(itsActualPower * (theTarget.transform.position - itsTransform.position).normalized);
		}
	}
}
