/*
 * When something tagged Projectile or Ground hits it, plays an explosion sound, starts the
 * explosion animation and marks the object dead. If explosive, it also releases its children and
 * destroys itself after half a second. From then on, Update pins the dead object upright and
 * motionless.
 */
using UnityEngine;

public class DestroyWithProjectile : MonoBehaviour
{
    public bool isExplosive = false;
    public bool isDeath = false;

    private void Update()
    {
        // Runs every frame once dead, so physics cannot move or tilt the object while the
        // explosion animation plays.
        if (isDeath)
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GetComponent<Rigidbody2D>().angularVelocity = 0;
            GetComponent<Rigidbody2D>().freezeRotation = true;
            transform.rotation = Quaternion.identity;
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // The isDeath check makes the explosion happen once: later hits are ignored.
        if (!isDeath && (collision.gameObject.tag == "Projectile" || collision.gameObject.tag == "Ground"))
        {
            GameObject.Find("AudioController").GetComponent<AudioController>().PlayOnceAudioByPath("Music/RicoChef_Explosion");
            GetComponent<Animator>().SetBool("isExplosion", true);
            isDeath = true;
            // Retagging hides the object from any code that finds or compares objects by their old
            // tag.
            gameObject.tag = "Untagged";
            if (isExplosive)
            {

                // Children are activated and then detached, so they stay alive after this object
                // is destroyed 0.5 s later.
                foreach (Transform child in transform)
                {
                    Debug.Log("test");
                    child.gameObject.SetActive(true);
                }
                transform.DetachChildren();
                Destroy(gameObject, 0.5f);
            }
        }
    }
}
