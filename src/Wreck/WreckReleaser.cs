/*
 * When its enemy's life ends, may drop a wreck of that enemy. LifeOver rolls against
 * itsReleaseRate times a luck factor. On success it records the parent's enemy id and velocity,
 * detaches itself and schedules ReleaseWreck. ReleaseWreck spawns the shared prefab under
 * BattleFieldController.itsEnemySpace, passes on the id and a jittered velocity, then destroys
 * this object.
 */
using UnityEngine;

public class WreckReleaser : MonoBehaviour
    {
    [SerializeField] float  itsReleaseRate ;

    private int     itsWreckId ;
    private Vector3 itsVelocity ;

    /// <summary>
    /// Luck levels above 7 use the last entry; a rate of 0.1 at level 3 gives a 0.1 × 1.15 = 0.115
    /// chance.
    /// </summary>
    private static float[]  itsLuckTable    = new float[]
        {
        1.0f, 1.03f, 1.08f, 1.15f, 1.24f, 1.35f, 1.48f, 1.63f
        } ;
    private static GameObject   itsWreckPrefab ;

    private void LifeOver()
        {
        if ( Random.value < itsReleaseRate 
                            * WreckReleaser.itsLuckTable[Mathf.Min(LuckManagerP.GetLuckLevel(),7)] )
            {
            itsWreckId
                = transform.parent.GetComponent<EnemyController>().RefEnemyId();
            itsVelocity    =
                transform.parent.GetComponent<Rigidbody>().linearVelocity ;
            // Detaching keeps the current world position, so the delayed spawn happens where the
            // enemy was.
            transform.parent   = null ;

            Invoke ( "ReleaseWreck", 0.1f ) ;
            }
        }

    private void ReleaseWreck()
        {
        GameObject  theWreck    ;

        theWreck    = 
            GameObject.Instantiate ( itsWreckPrefab, 
                transform.position, Quaternion.identity, 
                BattleFieldController.itsEnemySpace ) ;
        // D2 pads the id to two digits, so 7 gives EnemyWreck_07.
        theWreck.name   = "EnemyWreck_" + itsWreckId.ToString("D2") ;
        theWreck.GetComponent<EnemyWreckController>().SetWreckId ( itsWreckId ) ;
        // insideUnitCircle is two-dimensional, so the up to 10 units per second of jitter only
        // adds to X and Y.
        theWreck.GetComponent<Rigidbody>().linearVelocity    = 
            itsVelocity + 10.0f * (Vector3)Random.insideUnitCircle ;
        GameObject.Destroy ( gameObject ) ;
        return ;
        }

    public void SetReleaseRate ( 
            float theValue 
            )
        {
        itsReleaseRate = theValue ;
        }

    public static void SetWreckPrefab ( 
            GameObject thePrefab 
            )
        {
        itsWreckPrefab  = thePrefab ;
        }

    }
