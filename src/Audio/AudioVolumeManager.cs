using UnityEngine;

public class AudioVolumeManager : MonoBehaviour
{
    // The position (0..1000, the saved volume x10) is on the scale of GameStatusMigrator: an old linear
    // volume v (0..100) was saved as log101(v + 1) x 100.
    public void SetVolumePosition( int thePosition )
    {
        float theLinearVolume = Mathf.Pow( 101.0f, Mathf.Clamp( thePosition, 0, 1000 ) / 1000.0f ) - 1.0f;
        AudioListener.volume = theLinearVolume / 100.0f;
    }
}
