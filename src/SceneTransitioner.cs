/*
 * Starts loading the scene named by sceneToTransitionTo asynchronously and passes that operation
 * to LoadingController.Instance.Show.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

// Transitioner from current menu scene
public class SceneTransitioner : MonoBehaviour
{
public string sceneToTransitionTo;
    public void Transition()
    {
        LoadingController.Instance.Show(SceneManager.LoadSceneAsync(sceneToTransitionTo));
    }
}
