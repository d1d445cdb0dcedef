/*
 * A MonoBehaviour whose Start has an empty body.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GamePlayerController1 : MonoBehaviour
{
    void Start()
    {
        
    }
}
