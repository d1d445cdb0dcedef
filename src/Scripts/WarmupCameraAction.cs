using UnityEngine;
public class WarmupCameraAction : MonoBehaviour
{
    // Invokes the cleanup method a little later.
    private void Start()
    {
        // The method is named as a string, so renaming Cleanup silently stops the destruction.
        Invoke("Cleanup", 0.1f);
    }
    // Destroys the whole game object.
    private void Cleanup()
    {
        Destroy(gameObject);
    }
}
