using UnityEngine;

/// <summary>
/// Start is empty, so this component does nothing at run time.
/// </summary>
public class EnemyCounter : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
}
