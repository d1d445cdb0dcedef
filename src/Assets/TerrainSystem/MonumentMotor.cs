/*
 * Monument that spins its body and shadow together while PlayerDistanceTest1 reports the player in
 * sight. It also turns its light and looping audio on at sight-in and off at sight-out. The light
 * is switched off one second after Start unless a sight-in comes first.
 */
using UnityEngine;

public class MonumentMotor : MonoBehaviour
{
    private Vector3 itsEuler = Vector3.zero;

    [SerializeField] private GameObject itsLight;
    private Transform itsBody;
    private Transform itsShadow;
    private LoopAudio itsLoopAudio;
    private float itsRotation;
    private bool itsActiveFlag;

    private void Awake()
    {
        Transform theTransform = transform;
        itsBody = theTransform.Find("MonumentBody");
        itsShadow = theTransform.Find("MonumentShadow");
        itsLoopAudio = GetComponent<LoopAudio>();
    }

    private void Start()
    {
        GetComponent<PlayerDistanceTest1>().StartTest(SightIn, SightOut);
        Invoke("LightOff", 1);
    }

    private void LightOff()
    {
        itsLight.SetActive(false);
    }

    private void Update()
    {
        if (itsActiveFlag)
        {
            // Rotation is 6 degrees per second, one turn per minute. itsRotation is kept between
            // sightings, so spinning resumes from the last angle.
            itsRotation += 6 * Time.deltaTime;
            itsEuler.y = itsRotation;
            itsBody.localEulerAngles = itsEuler;
            itsShadow.localEulerAngles = itsEuler;
        }
    }

    private void SightIn()
    {
        itsActiveFlag = true;
        // Cancels the pending LightOff from Start so it cannot switch the light off just after
        // sight-in.
        CancelInvoke("LightOff");
        itsLight.SetActive(true);
        itsLoopAudio.PlayAudio(1f);
    }

    private void SightOut()
    {
        itsActiveFlag = false;
        itsLight.SetActive(false);
        itsLoopAudio.StopAudio(1f);
    }
}
