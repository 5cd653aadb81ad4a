using UnityEngine;

public class DestroyWhenFall : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Unlike DestroyOnGround, removal on contact with "Ground" is immediate, and the tag must
    /// match exactly.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collider)
    {
        // Check to see if the collider's tag is "Ground"
        if (collider.gameObject.tag == "Ground")
        {
            // Destroy collided object
            Destroy(gameObject);
        }
    }
}
