/*
 * Tracks a body's life through NORMAL, CRITICAL, ENDING, OVER and OUT. In NORMAL, life below the
 * maximum regenerates from a limited repair pool until it falls to the critical threshold.
 * CRITICAL then drains 0.5% of the maximum per second down to half the threshold, and ENDING
 * drains 1% per second down to zero. Each transition messages this object and its non-docked
 * children; reaching zero also undocks parts. OVER then spawns the explosion, sends LifeGone and
 * destroys the object. AddDamage, called from DamageDetector, only lowers life from NORMAL through
 * ENDING.
 */
using UnityEngine;

public class LifeManager : MonoBehaviour {
    public enum enumLifePhase { INIT, NORMAL, CRITICAL, ENDING, OVER, OUT }

    [SerializeField] private float      itsMaxLife;
    [SerializeField] private float      itsMaxRepair;
    [SerializeField] private float      itsCriticalRate;
    [SerializeField] private GameObject itsExplosion;
    [SerializeField] private bool       isImpactMessage;

    private Transform       itsTransform;
    private DamageAbsorber  itsDamageAbsorber;
    private float           itsLife;
    private float           itsCriticalLife;
    private float           itsRepair;
    private enumLifePhase   itsPhase         = enumLifePhase.INIT;
    private float           itsExternalRepair = 0f;

    private void Awake () {
        itsTransform = transform;
        itsLife = itsMaxLife;
        // The rate is clamped to at least 0.001 so the threshold stays above zero; for example,
        // max 100 and rate 0.3 give 30.
        itsCriticalLife = itsMaxLife * Mathf.Clamp(itsCriticalRate, 0.001f, 1f);
        itsRepair = itsMaxRepair;
    }

    private void Start () {
        itsPhase = enumLifePhase.NORMAL;
    }

    private void Update () {
        switch (itsPhase) {
        case enumLifePhase.NORMAL:
            if (itsLife < itsMaxLife) {
                if (itsLife <= itsCriticalLife) {
                    itsPhase = enumLifePhase.CRITICAL;
                    SelectMessage("LifeCritical", false);
                } else if (0f < itsRepair) {
                    float delta = Time.deltaTime;
                    // Heals 1 per second plus any external repair gathered this frame, never past
                    // the maximum.
                    float repair = Mathf.Min(delta + itsExternalRepair, itsMaxLife - itsLife);

                    itsLife += repair;
                    // Only the time-based share is charged to the pool. For example, delta 0.02
                    // and external 0.06 heal 0.08 but take 0.08 * 0.02/0.08 = 0.02 from it.
                    if (0f < repair) itsRepair -= repair * (delta / (delta + itsExternalRepair));
                }
            }
            break;
        case enumLifePhase.CRITICAL:
            itsLife -= itsMaxLife * 0.005f * Time.deltaTime;
            if (itsLife <= itsCriticalLife * 0.5f) {
                itsPhase = enumLifePhase.ENDING;
                SelectMessage("LifeEnding", false);
            }
            break;
        case enumLifePhase.ENDING:
            itsLife -= itsMaxLife * 0.01f * Time.deltaTime;
            if (itsLife <= 0f) {
                itsPhase = enumLifePhase.OVER;
                SelectMessage("LifeOver", true);
            }
            break;
        case enumLifePhase.OVER:
            if (itsExplosion)
                Instantiate(itsExplosion, itsTransform.position, itsTransform.rotation, BattleFieldController.itsEnemySpace);
            itsPhase = enumLifePhase.OUT;
            SelectMessage("LifeGone", false);
            Destroy(gameObject);
            break;
        }

        // External repair is reset every frame, so it only counts for the frame it was added in.
        itsExternalRepair = 0f;
    }

    private void SelectMessage (string theMessage, bool theDetouchFlag) {
        if (theDetouchFlag) itsTransform.GetComponent<DockingController>()?.DockOff();

        SendMessage(theMessage, SendMessageOptions.DontRequireReceiver);

        DockingController theDockingController;
        Transform theTransform;
        // Children are walked from last to first because DockOff reparents docked children,
        // removing them from this list during the loop.
        int counter = itsTransform.childCount - 1;

        for (; 0 <= counter; counter--) {
            theTransform = itsTransform.GetChild(counter);
            theDockingController = theTransform.GetComponent<DockingController>();

            if (theDockingController) {
                if (theDetouchFlag) theDockingController.DockOff();
            } else {
                theTransform.BroadcastMessage(theMessage, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private void BombActivate () {
        // Before OVER, jumps straight to OUT, which Update does not handle, so no drain, explosion
        // or destruction follows.
        if (itsPhase < enumLifePhase.OVER)
            itsPhase = enumLifePhase.OUT;
    }

    private void LeaveForHome () {
        if (itsPhase < enumLifePhase.OVER)
            itsPhase = enumLifePhase.OUT;
    }

    public void AddDamage (float theDamage, DamageDetector.enumDamageType theType) {
        if (enumLifePhase.NORMAL <= itsPhase && itsPhase <= enumLifePhase.ENDING) {
            if (itsDamageAbsorber)
                itsLife -= itsDamageAbsorber.TestDamage(theDamage);
            else
                itsLife -= theDamage;

            if (theType == DamageDetector.enumDamageType.IMPACT && isImpactMessage)
                itsTransform.BroadcastMessage("ImpactOccurred", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void SetDamageAbsorber (DamageAbsorber theDamageAbsorber) {
        itsDamageAbsorber = theDamageAbsorber;
    }

    public void ForceEnding () {
        // Life is set just under half the threshold, so the next NORMAL update enters CRITICAL and
        // the one after that enters ENDING.
        if (itsPhase < enumLifePhase.CRITICAL)
            itsLife = itsCriticalLife * 0.49f;
    }

    public void SelfDestroy (bool theDetouchFlag = false) {
        if (theDetouchFlag && itsPhase < enumLifePhase.OVER) {
            int count = itsTransform.childCount;

            itsTransform.GetComponent<DockingController>()?.DockOff();

            for (int i = count - 1; 0 <= i; i--)
                itsTransform.GetChild(i).GetComponent<DockingController>()?.DockOff();
        }

        // Zero life set before ENDING still passes through CRITICAL, ENDING and OVER on successive
        // frames, so each message is sent.
        if (itsPhase < enumLifePhase.ENDING) itsLife = 0f;
    }

    public void AddExternalRepair (float theExternalRepair) {
        itsExternalRepair += theExternalRepair;
    }

    private bool  GetLifeActive ()     { return itsPhase < enumLifePhase.OVER; }
    /// <summary>
    /// Clamped so overkill damage never reports a negative rate.
    /// </summary>
    public float  GetLifeRate ()       { return Mathf.Max(itsLife / itsMaxLife, 0f); }
    public float  GetRepairRate ()     { return Mathf.Max(itsRepair / itsMaxRepair, 0f); }
    public enumLifePhase RefLifePhase ()  { return itsPhase; }
}
