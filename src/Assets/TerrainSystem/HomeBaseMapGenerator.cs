/*
 * Only prints a fixed message to the console on start; Update does nothing.
 */
using UnityEngine;

public class HomeBaseMapGenerator : MonoBehaviour
{
    private void Start()
    {
        print("HomeBaseMapGenerator");
    }


    private void Update()
    {
        
    }
}
