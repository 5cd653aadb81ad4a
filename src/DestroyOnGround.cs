/*
 * Removes its object 0.1 seconds after it hits anything tagged Ground.
 */
using UnityEngine;

public class DestroyOnGround : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag== "Ground")
        {
            Destroy(gameObject, 0.1f);
        }
    }
}
