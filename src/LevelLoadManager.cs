/*
 * Unlocks level-select entries by destroying lock objects. How many it destroys depends on the
 * farthest level returned by a PlayerProgressSave on the same object.
 */
using UnityEngine;

public class LevelLoadManager : MonoBehaviour
{
    public GameObject lock2;
    public GameObject lock3;
    public GameObject lock4;
    public GameObject lock5;
    public GameObject lock6;
    public GameObject lock7;
    public GameObject lock8;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Read every frame, so a rise in saved progress removes more locks without reloading the
        // scene.
        int playerProgress = gameObject.GetComponent<PlayerProgressSave>().GetFarthestLevel();
        // Branches are checked from highest first, so progress N destroys lock2 through lock(N+1).
        // For example, progress 3 removes lock2, lock3 and lock4, progress of 7 or more removes
        // all seven, and progress 0 or below removes none.
        if (playerProgress >= 7)
        {
            Destroy(lock2);
            Destroy(lock3);
            Destroy(lock4);
            Destroy(lock5);
            Destroy(lock6);
            Destroy(lock7);
            Destroy(lock8);
        }
        else if (playerProgress >= 6)
        {
            Destroy(lock2);
            Destroy(lock3);
            Destroy(lock4);
            Destroy(lock5);
            Destroy(lock6);
            Destroy(lock7);
        }
        else if (playerProgress >= 5)
        {
            Destroy(lock2);
            Destroy(lock3);
            Destroy(lock4);
            Destroy(lock5);
            Destroy(lock6);
        }
        else if (playerProgress >= 4)
        {
            Destroy(lock2);
            Destroy(lock3);
            Destroy(lock4);
            Destroy(lock5);
        }
        else if (playerProgress >= 3)
        {
            Destroy(lock2);
            Destroy(lock3);
            Destroy(lock4);
        }
        else if (playerProgress >= 2)
        {
            Destroy(lock2);
            Destroy(lock3);
        }
        else if (playerProgress >= 1)
        {
            Destroy(lock2);
        }
    }
}
