using UnityEngine;

/// <summary>
/// リセット制御 回転リセット用
/// </summary>
public class RotationReset : MonoBehaviour
{
    /// <summary>
    /// Resets the world rotation once, then removes the component so it costs nothing per frame.
    /// </summary>
    void Start()
    {
        transform.rotation = Quaternion.identity;

        // Remove this component once done
        Destroy(this);
    }
}
