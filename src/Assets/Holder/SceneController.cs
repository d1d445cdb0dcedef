/*
 * Base for per-scene behaviour: subclasses override the two open hooks, which
 * SceneMasterController calls in Awake, and call the close methods to hand navigation back to it.
 */
using UnityEngine;

public class SceneController : MonoBehaviour
{
    private SceneMasterController itsSceneManager;

    public virtual void OpenSceneForward()
    {
    }

    public virtual void OpenSceneBackward()
    {
    }

    public void SceneCloseForward()
    {
        itsSceneManager.SceneCloseForward();
    }

    public void SceneCloseBackward()
    {
        itsSceneManager.SceneCloseBackward();
    }

    public void Setup(SceneMasterController theSceneManager)
    {
        itsSceneManager = theSceneManager;
    }
}
