/*
 * On scene load, decides whether the scene was entered forward or backward and tells the scene
 * controller; on close, it loads the next or previous build index. A static field remembers the
 * last scene id across loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneMasterController : MonoBehaviour
{
  [SerializeField]
  private int itsSceneId;

  private static int itsCurrentScene = -1;

  private SceneController itsSceneController;

  private void Awake()
  {
    itsSceneController = GetComponent<SceneController>();
    itsSceneController.Setup(this);
    // Scene 0 opens forward only on first launch, scene 1 opens forward when coming from a lower
    // scene, and scene 2 always opens forward.
    switch (itsSceneId)
    {
      case 0:
        if (itsCurrentScene < 0)
        {
          itsSceneController.OpenSceneForward();
        }
        else
        {
          itsSceneController.OpenSceneBackward();
        }

        break;
      case 1:
        if (itsCurrentScene < 1)
        {
          itsSceneController.OpenSceneForward();
        }
        else
        {
          itsSceneController.OpenSceneBackward();
        }

        break;
      case 2:
        itsSceneController.OpenSceneForward();
        break;
    }

    itsCurrentScene = itsSceneId;
  }

  public virtual void OpenSceneForward()
  {
  }

  public virtual void OpenSceneBackward()
  {
  }

  public void SceneCloseForward()
  {
    SceneManager.LoadScene(itsSceneId + 1);
  }

  public void SceneCloseBackward()
  {
    // Going back from scene 0 quits the application, or only prints in the editor.
    if (itsSceneId == 0)
    {
      if (Application.isEditor)
      {
        print("QUIT");
      }
      else
      {
        Application.Quit();
      }
    }
    else
    {
      SceneManager.LoadScene(itsSceneId - 1);
    }
  }
}
