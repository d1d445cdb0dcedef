using UnityEngine;

public class CatchEffectMotor : MonoBehaviour
    {
    private Transform       itsTransform ;
    private SpriteRenderer  itsRenderer ;
    private float           itsActiveLimit ;
    private bool            itsActiveFlag ;

    private void Start()
        {
        this.itsTransform   = base.transform ;
        this.itsRenderer    = base.GetComponent<SpriteRenderer>();
        this.itsRenderer.sprite =
            GameSpriteProvider2.GetCatchEffect();
        }

    private void Update()
        {
        if ( this.itsActiveFlag )
            {
            if ( Time.time < this.itsActiveLimit )
                {
                this.itsTransform.rotation  = Quaternion.identity ;
                }
            else
                {
                this.itsRenderer.enabled    = false ;
                this.itsActiveFlag          = false ;
                }
            }
        }

    public void Catch()
        {
        this.itsActiveLimit = Time.time + 0.2f ;
        if ( ! this.itsActiveFlag )
            {
            this.itsTransform.rotation  = Quaternion.identity ;
            this.itsRenderer.enabled    = true ;
            this.itsActiveFlag          = true ;
            }
        }

    }
