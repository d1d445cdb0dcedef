/*
 * Switches between a home mark and an edge pointer by distance from the world origin. Beyond 290
 * units the pointer child shows and the home mark hides, and the object rotates so its local down
 * axis lies along its offset from the origin.
 */
using UnityEngine;

public class HomePointerController : MonoBehaviour
{
  [SerializeField]
  private GameObject itsHomeMark;

  private Transform itsTransform;
  private GameObject itsPointer;

  private bool itsDisplayFlag;

  private Vector3 itsEuler = Vector3.zero;

  // Use this for initialization
  void Start()
  {
    itsTransform = transform;
    itsPointer = itsTransform.Find("HomePointer").gameObject;

    itsPointer.transform.GetComponent<SpriteRenderer>().sprite = GameSpriteProvider2.GetRadarItem()[2];

    itsPointer.SetActive(false);
  }

  // Update is called once per frame
  void Update()
  {
    Vector2 theDisplacement = itsTransform.position;

    // The flag limits SetActive calls to frames where the distance crosses 290.
    if (290 < theDisplacement.magnitude) {
      if (!itsDisplayFlag) {
        itsDisplayFlag = true;
        itsPointer.SetActive(true);
        itsHomeMark.SetActive(false);
      }
    }
    else {
      if (itsDisplayFlag) {
        itsDisplayFlag = false;
        itsPointer.SetActive(false);
        itsHomeMark.SetActive(true);
      }
    }

    if (itsDisplayFlag) {
      itsEuler.z = -Vector2.SignedAngle(theDisplacement, Vector2.down);
      itsTransform.eulerAngles = itsEuler;
    }
  }
}
