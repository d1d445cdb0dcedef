/*
 * Spins the object about its local up axis at 720 degrees per second, two turns a second, from a
 * coroutine started on each enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static UnityEngine.Quaternion;
using static UnityEngine.Mathf;
using static UnityEngine.Time;

public class ChamberDomeMotor : MonoBehaviour
{
  private void OnEnable()
  {
    StartCoroutine(DomeSequence());
  }

  private IEnumerator DomeSequence()
  {
    var theTransform = transform;

    while(true)
    {
      theTransform.Rotate(Vector3.up, 720f * deltaTime);
      yield return null;
    }
  }
}
