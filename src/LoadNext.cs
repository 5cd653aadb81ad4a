/*
 * Advances to the next build index, wrapping back to scene 0 after index 4; for example, from 4
 * the next index is 5, which loads scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadNext : MonoBehaviour
{
    /// <summary>
    /// Loads next scenes by index value. 
    /// </summary>
    public void LoadNextLevel(){

        int curLevel = SceneManager.GetActiveScene().buildIndex;
        curLevel++;
        if(curLevel > 4){
            SceneManager.LoadScene(0);
        }
        else{
           SceneManager.LoadScene(curLevel);
        }
    }
}
