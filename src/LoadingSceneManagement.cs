using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingSceneManagement : MonoBehaviour
{

    /// <summary>
    /// Loads MainMenuScene by name right away, so that scene must be in the build.
    /// </summary>
    void Start()
    {
        SceneManager.LoadScene("MainMenuScene");
   

    }

    // Update is called once per frame
    void Update()
    {
        
    }

   
}
