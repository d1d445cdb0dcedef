/*
 * Runs a one-shot blast. One frame after Start it shows the shell body, calls HitAction once, then
 * fades the body's alpha along a sine pulse and destroys the object. HitAction gives the firer's
 * own parts a fixed self-damage push and pushes other detectors within 18 units with a force that
 * falls off by sphere-cast distance. SetupShell's values count only if it runs before that first
 * frame passes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpherebusterController : MonoBehaviour
{
    [SerializeField] private float itsPower;

    private int itsPowerRate = 1;
    private float itsLuckShift = 1f;

    /// <summary>
    /// Only y is set, so the self-damage push points along +y and measures 1% of the scaled power
    /// divided by the luck factor.
    /// </summary>
    private Vector2 itsSelfDamage = Vector2.zero;
    private float itsActualPower;

    private int itsMainObjectId;

    private LayerMask itsTargetLayer;

    void Awake()
    {
        itsActualPower = itsPower;
        itsSelfDamage.y = itsPower * 0.01f;
    }

    void Start()
    {
        StartCoroutine(FireSequence());
    }

    private IEnumerator FireSequence()
    {
        Transform theShellBody = transform.Find("Spherebuster");
        // Renderer.material returns this renderer's own material instance, so the fade changes
        // only this shell's body.
        Material theMaterial = theShellBody.GetComponent<Renderer>().material;
        Color theColor = theMaterial.color;

        // The start time is taken before the yield, so the first frame counts toward the fade.
        float theStartTime = Time.time;
        yield return null;
        theColor.a = 0f;
        theMaterial.color = theColor;
        theShellBody.gameObject.SetActive(true);

        HitAction();

        while(true)
        {
            yield return null;
            // Alpha stays positive only while (t - start) * 20 lies between 0 and π, about 0.157
            // s, and peaks at 0.4 near 0.079 s. The first non-positive value ends the loop.
            float theAlphaStep = Mathf.Sin((Time.time - theStartTime) * 20f) * 0.4f;
            if (0f < theAlphaStep)
            {
                theColor.a = theAlphaStep;
                theMaterial.color = theColor;
            }
            else
            {
                break;
            }
        }

        theColor.a = 0f;
        theMaterial.color = theColor;
        Destroy(gameObject);
    }

    private void HitAction()
    {
        Transform theTransform = transform;

        Collider[] theTargetList = Physics.OverlapSphere(theTransform.position, 18f);
        if (theTargetList != null && 0 < theTargetList.Length)
        {
            GameObject theEffect = transform.Find("EffectEmitter").gameObject;

            Vector3 thePosition = theTransform.position;
            float thePower;
            foreach (var theTarget in theTargetList)
            {
                DamageDetector theTargetDetector = theTarget.GetComponent<DamageDetector>();
                if (theTargetDetector)
                {
                    if (theTargetDetector.RefMainObjectId() == itsMainObjectId)
                    {
                        theTargetDetector.HitRadius(itsSelfDamage, 0, true);
                    }
                    else if ((theTarget.ClosestPointOnBounds(thePosition) - thePosition).magnitude < 18f)
                    {
                        // The cast aims at the bounds center, and only the first entry for this
                        // collider is used. Its hit distance d gives (1 - (d/18)^3) *
                        // itsActualPower; for example, d = 9 gives 0.875 of full power and d = 18
                        // gives none.
                        RaycastHit[] theResult = Physics.SphereCastAll(thePosition, 1f, theTarget.bounds.center - thePosition, 18f, itsTargetLayer);
                        foreach (var theRayEntry in theResult)
                        {
                            if (theRayEntry.collider == theTarget)
                            {
                                thePower = (1f - Mathf.Pow((theRayEntry.point - thePosition).magnitude / 18f, 3)) * itsActualPower;
                                if (0f < thePower)
                                {
                                    theTargetDetector.HitRadius(thePower * (theTarget.transform.position - thePosition).normalized, 0, true);
                                    Instantiate(theEffect, theRayEntry.point, Quaternion.identity);
                                }
                                break;
                            }
                        }
                    }
                }
                else if ((theTarget.ClosestPointOnBounds(thePosition) - thePosition).magnitude < 18f)
                {
                    RaycastHit[] theResult = Physics.SphereCastAll(thePosition, 1f, theTarget.bounds.center - thePosition, 18f, itsTargetLayer);
                    foreach (var theRayEntry in theResult)
                    {
                        if (theRayEntry.collider == theTarget)
                        {
                            Instantiate(theEffect, theRayEntry.point, Quaternion.identity);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 発射情報を設定
    /// </summary>
    /// <param name="theLevel">射撃レベル</param>
    public void SetupShell(int theLevel, int theLuck, int theMainObjectId, LayerMask theTargetLayer)
    {
        // Example: power 100, level 2 and luck 10 give a luck factor of 1.1, itsActualPower 220
        // and self-damage y of 200 / 1.1 * 0.01 ≈ 1.82. More luck raises the damage dealt and
        // lowers the damage taken.
        itsPowerRate = theLevel;
        itsLuckShift= 1f + theLuck * 0.01f;
        itsActualPower = itsPower * itsPowerRate * itsLuckShift;
        itsSelfDamage.y = itsPower * itsPowerRate / itsLuckShift * 0.01f;
        itsMainObjectId = theMainObjectId;
        itsTargetLayer = theTargetLayer;
    }
}
