using UnityEngine;

/// <summary>
/// Both lifecycle methods are empty, so this component does nothing at run time.
/// </summary>
public class StoreStarsSystem : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
