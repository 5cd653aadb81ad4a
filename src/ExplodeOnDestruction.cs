/*
 * Holds the object fully frozen until a Projectile hits it, then lets physics move it freely and
 * destroys it 1.5 seconds later.
 */
using UnityEngine;

public class ExplodeOnDestruction : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Projectile")
        {
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            Destroy(this.gameObject, 1.5f);
        }
            
    }
}
