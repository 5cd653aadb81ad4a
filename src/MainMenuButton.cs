using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuButton : MonoBehaviour
{
    public int buttonType = -1;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Plays the click sound, then acts on buttonType: 0 and 1 both load build index 1, and 2
    /// quits. Any other value, including the default -1, only plays the sound.
    /// </summary>
    public void OnClick()
    {
        GameObject.Find("AudioController").GetComponent<AudioController>().PlayOnceAudioByPath("Music/ClickSound");

        if (buttonType == 0)
        {
            SceneManager.LoadScene(1);
        }
        else if (buttonType == 1)
        {
            SceneManager.LoadScene(1);
        }
        else if (buttonType == 2)
        {
            Application.Quit();
        }
    }
}
