/*
 * Drives a ricocheting projectile. It is launched by an impulse and kept pointing along its
 * velocity. Each wall hit plays sparks, shakes the screen and raises wallCount, which sets damage
 * at ten per wall. An Enemy-layer hit, a Trap tag or a seventh wall hit ends it. Before it is
 * destroyed, CalculateBeforeDestroy lowers the GameController bullet count and tells the player's
 * BunkerController that a new shot is allowed.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * Projectile logic and destroy.
 */
public class Projectile : MonoBehaviour
{

    public int wallCount;
    public int m_damage = 0;
    /// <summary>
    /// Found by the lowercase tag "player" in Start; CalculateBeforeDestroy needs it.
    /// </summary>
    private GameObject chef;
    public TrailRenderer m_trail;
    public GameObject AudioController;
    public float speed;

    public ParticleSystem m_spark;
    public ParticleSystem m_sparkWord;
    public float magnitude;


    // Start is called before the first frame update
    void Start()
    {
        m_trail.startWidth = 0.15f;
        chef = GameObject.FindWithTag("player");
        GetComponent<Rigidbody2D>().AddForce(transform.up * speed, ForceMode2D.Impulse);
        GameObject.Find("GameController").GetComponent<ScreenShake>().TriggerShake(0.08f, 0.05f);
    }

    void FixedUpdate()
    {
        
        Vector2 v = GetComponent<Rigidbody2D>().velocity;
        // The rotation follows the velocity direction; for example, a velocity of (0, 1) gives 90
        // degrees.
        float angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle, transform.forward);
        // Damage grows with ricochets, for example 3 walls give 30.
        m_damage = wallCount * 10;

        if(wallCount >= 7){
            if(m_trail != null){
                // The trail is unparented before the projectile is destroyed, so it is not
                // destroyed with it.
                m_trail.transform.SetParent(null);
                m_trail.sortingOrder = 2;
            }
            CalculateBeforeDestroy();
            Destroy(gameObject);
        }
    }

    /**
     * Death conditions for projectiles.
     */ 
    void OnCollisionEnter2D(Collision2D collider)
    {   
        AudioController = GameObject.Find("AudioController");
        AudioController.GetComponent<AudioController>().PlayOnceAudioByPath("Music/KnifeRicochetSound");

        if (collider.gameObject.layer == LayerMask.NameToLayer("Wall"))
        { 
            wallCount++;
            GameObject.Find("GameController").GetComponent<ScreenShake>().TriggerShake(0.1f, 0.1f);
            m_spark.Play();
            m_sparkWord.Play();
        }

        if (collider.gameObject.layer == LayerMask.NameToLayer("Enemy"))
        {
            Vector3 dir = transform.position - collider.gameObject.transform.position;
            dir.Normalize();
            // Pushes the enemy away along the line from projectile to enemy, scaled by magnitude.
            collider.gameObject.GetComponent<Rigidbody2D>().AddForce(-dir * magnitude);
            GameObject.Find("GameController").GetComponent<ScreenShake>().TriggerShake(0.15f, 0.15f);
            m_trail.transform.SetParent(null);
            CalculateBeforeDestroy();
            Destroy(gameObject);
        }
        
        if(collider.gameObject.tag == "Trap"){
            CalculateBeforeDestroy();
            Destroy(gameObject);
        }
    }
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "explosionPowerUp")
        {
            Destroy(collider.gameObject);
        }
    }
    /// <summary>
    /// Must run before every Destroy path so the bullet count and the shoot permission stay in step
    /// with live projectiles.
    /// </summary>
    private void CalculateBeforeDestroy(){
        GameObject.Find("GameController").GetComponent<GameController>().BulletCount--;
        chef.GetComponent<BunkerController>().isPreviousProjectileDestroyed = true;
    }
}
