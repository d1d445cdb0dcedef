/*
 * Scatters rock fragments 0.2 s after a rock explosion starts, in a ring around the explosion
 * point.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 爆発制御 岩石用
/// </summary>
public class RockExplosionAction : MonoBehaviour
{
    /// <summary>
    /// Five points on a unit circle, 72 degrees apart, starting straight up.
    /// </summary>
    private static readonly Vector2[] itsOffset = new Vector2[]         // 発生座標リング値
    {
        new Vector2(0.0f, 1.0f),
        new Vector2(0.951f, 0.309f),
        new Vector2(0.588f, -0.809f),
        new Vector2(-0.588f, -0.809f),
        new Vector2(-0.951f, 0.309f)
    };

    [SerializeField]
    private GameObject itsStone = null;             // 破片参照

    void Start()
    {
        StartCoroutine(StoneSequence());
    }

    IEnumerator StoneSequence()
    {
        // The parent and position are read before the wait, so fragments appear where the
        // explosion began and under its parent.
        Transform  a_tf_Parent = transform.parent;
        Vector3    a_ve_Position = transform.position;
        ThrustMotor a_tm_Thrust;

        // Wait for explosion completion...
        yield return new WaitForSeconds(0.2f);

        // Generate stone +α...
        for (int i = 0; i < 5; i++)
        {
            // Each of the five slots spawns with 80 percent odds, about four stones on average.
            if (Random.value < 0.8f)
            {
                a_tm_Thrust = Instantiate(itsStone, a_ve_Position + (Vector3)itsOffset[i], Quaternion.identity, a_tf_Parent).GetComponent<ThrustMotor>();
                // Each stone is pushed outward along its ring direction plus random jitter within
                // a unit disc, scaled by 500.
                a_tm_Thrust.AddExternalForce((itsOffset[i] + Random.insideUnitCircle) * 500.0f);
            }
        }
    }
}
