/*
 * Starts a sight test with a range argument of 30, one second after Start. The loop sound fades in
 * over one second on SightIn and out on SightOut. The flag makes BattleFieldClose stop the sound
 * only while it is playing.
 */
using UnityEngine;

public class BuzzSoundController : MonoBehaviour {
    private LoopAudio itsLoopAudio;
    private bool      itsSightFlag;

    private void Start () {
        itsLoopAudio = GetComponent<LoopAudio>();

        Invoke("StartTest", 1f);
    }

    private void StartTest () {
        GetComponent<PlayerDistanceTest2>().StartSightTest(SightIn, SightOut, 30f);
    }

    private void SightIn () {
        itsLoopAudio.PlayAudio(1f);
        itsSightFlag = true;
    }

    private void SightOut () {
        itsLoopAudio.StopAudio(1f);
        itsSightFlag = false;
    }

    private void BattleFieldClose () {
        if (itsSightFlag)
            itsLoopAudio.StopAudio(0.5f);
    }
}
