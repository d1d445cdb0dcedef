/*
 * Prints the host object's name to the console on Awake.
 */
using UnityEngine;

public class DummyScript : MonoBehaviour
{
    void Awake()
    {
        print("DummyScript on " + gameObject.name);
    }
}
