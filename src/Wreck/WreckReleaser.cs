using UnityEngine;

public class WreckReleaser : MonoBehaviour
    {
    [SerializeField] float  itsReleaseRate ;

    private int     itsWreckId ;
    private Vector3 itsVelocity ;

    private static float[]  itsLuckTable    = new float[]
        {
        1.0f, 1.03f, 1.08f, 1.15f, 1.24f, 1.35f, 1.48f, 1.63f
        } ;
    private static GameObject   itsWreckPrefab ;

    private void LifeOver()
        {
        if ( Random.value < this.itsReleaseRate 
                            * WreckReleaser.itsLuckTable[Mathf.Min(LuckManagerP.GetLuckLevel(),7)] )
            {
            this.itsWreckId
                = this.transform.parent.GetComponent<EnemyController>().RefEnemyId();
            this.itsVelocity    =
                this.transform.parent.GetComponent<Rigidbody>().linearVelocity ;
            this.transform.parent   = null ;

            base.Invoke ( "ReleaseWreck", 0.1f ) ;
            }
        }

    private void ReleaseWreck()
        {
        GameObject  theWreck    ;

        theWreck    = 
            GameObject.Instantiate ( itsWreckPrefab, 
                this.transform.position, Quaternion.identity, 
                BattleFieldController.itsEnemySpace ) ;
        theWreck.name   = "EnemyWreck_" + this.itsWreckId.ToString("D2") ;
        theWreck.GetComponent<EnemyWreckController>().SetWreckId ( this.itsWreckId ) ;
        theWreck.GetComponent<Rigidbody>().linearVelocity    = 
            this.itsVelocity + 10.0f * (Vector3)Random.insideUnitCircle ;
        GameObject.Destroy ( this.gameObject ) ;
        return ;
        }

    public void SetReleaseRate ( 
            float theValue 
            )
        {
        this.itsReleaseRate = theValue ;
        }

    public static void SetWreckPrefab ( 
            GameObject thePrefab 
            )
        {
        itsWreckPrefab  = thePrefab ;
        }

    }
