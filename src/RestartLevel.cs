using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartLevel : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("r"))
        {
            // Reloads the active scene, which resets all scene state. Saved progress in
            // PlayerPrefs is unaffected.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}
