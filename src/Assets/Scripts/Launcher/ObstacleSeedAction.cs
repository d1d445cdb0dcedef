/*
 * Holds an obstacle prefab and spawns it with the seed's own position, rotation and parent, then
 * destroys the seed.
 */
using UnityEngine;

public class ObstacleSeedAction : MonoBehaviour
{
  private GameObject itsObstacle;

  public void Setup(GameObject theObstacle, float theWaitTime)
  {
    itsObstacle = theObstacle;

     // A positive wait starts a radar test after the wait and spawns on entering radar range,
     // widened by the obstacle's size. A negative wait spawns after the absolute wait, and zero
     // spawns now.
     if (0 < theWaitTime) {
      Invoke("StartTest", theWaitTime);
    }
    else if (theWaitTime < 0) {
      Invoke("Wakeup", -theWaitTime);        
    }
    else {
      Wakeup();
    }
  }

  private void StartTest()
  {
    PlayerDistanceTest2 thePlayerDistanceTest = GetComponent<PlayerDistanceTest2>();
    
    thePlayerDistanceTest.StartRadarTest(Wakeup, null,
                                         itsObstacle.GetComponent<ObstacleController>().RefSize());
  }

  private void Wakeup()
  {
    GameObject theObstacle = Instantiate(itsObstacle, transform.position, transform.rotation);
    theObstacle.transform.parent = transform.parent;

    Destroy(gameObject);
  }
}
