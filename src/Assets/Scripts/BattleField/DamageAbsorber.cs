/*
 * Scales incoming damage by a rate clamped to 0..1 while active and returns it unchanged while
 * inactive. For example, a rate of 0.25 turns 10 into 2.5.
 */
using UnityEngine;

public class DamageAbsorber : MonoBehaviour
{
    float itsAbsorbRate = 1.0f;
    bool itsActiveFlag;

    public void SetAbsorbRate(float theRate)
    {
        itsAbsorbRate = Mathf.Clamp01(theRate);
    }

    public void SetActive(bool theValue)
    {
        itsActiveFlag = theValue;
    }

    public float TestDamage(float theDamage)
    {
        if (!itsActiveFlag) { return theDamage; } 
        return theDamage * itsAbsorbRate;
    }
}
