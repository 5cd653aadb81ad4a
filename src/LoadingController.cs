using UnityEngine;

/// <summary>
/// The scene's loading controller: it shows its loading screen while a scene loads.
/// </summary>
public class LoadingController : MonoBehaviour
{
    public static LoadingController Instance;
    public GameObject loadingScreen;

    void Awake()
    {
        Instance = this;
    }

    public void Show(AsyncOperation operation)
    {
        loadingScreen.SetActive(true);
    }
}
