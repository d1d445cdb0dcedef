/*
 * When the game status opens, sets the volume control to the stored audio volume times ten.
 */
using UnityEngine;

public class BattleSettings : MonoBehaviour {
    private void GameStatusOpend (GameStatusHolder theStatusHolder) {
        GetComponent<AudioVolumeManager>().SetVolumePosition(theStatusHolder.GetAudioVolume() * 10);
    }
}
