using UnityEngine;

public class PlayerProgressSave : MonoBehaviour
{
    private const string LEVEL_KEY = "FarthestLevelCompleted";

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log(PlayerPrefs.GetInt(LEVEL_KEY, 0));
    }

    /// <summary>
    /// The stored value only ever rises. Finishing level 2 after level 5 leaves 5 stored.
    /// </summary>
    public void CompleteLevel(int level){
        if(level > PlayerPrefs.GetInt(LEVEL_KEY, 0)){
            PlayerPrefs.SetInt(LEVEL_KEY, level);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns 0 when nothing has been saved.
    /// </summary>
    public int GetFarthestLevel(){
        return PlayerPrefs.GetInt(LEVEL_KEY, 0);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
