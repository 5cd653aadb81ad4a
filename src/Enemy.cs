using UnityEngine;

/// <summary>
/// logic class for enemy's events.
/// </summary>
public class Enemy : MonoBehaviour
{
    public bool isHit = false;
    public bool isBody = false;
    public bool isDead = false;
    public ParticleSystem m_deathParticle;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
      
    }


    /// <summary>
    /// OnCollisionEnter kills the enemy when it reaches the ground
    /// and marks the enemy group as hit when a projectile strikes it.
    /// </summary>
    /// <param name="collision">Parameter for collider2D</param>
    private void OnCollisionEnter2D(Collision2D collision)
    {

        // Any part is removed on touching Ground, but only a body part lowers Player.enemyCount.
        // isDead stops a second ground contact from counting twice.
        if (collision.gameObject.tag == "Ground")
        {
            if (isBody && !isDead)
            {
                isDead = true;
                GameObject.Find("Player").GetComponent<Player>().enemyCount--;
            }
            m_deathParticle.Play();
            Destroy(this.gameObject, 1f);
            return;
        }
        // A projectile hit marks every sibling under the same parent as hit. MovingEnemy reads
        // this to stop patrolling and drop. The object needs a parent, and each sibling needs an
        // Enemy.
        if (collision.gameObject.tag == "Projectile")
        {
            
            foreach (Transform child in transform.parent.transform)
            {
                Enemy enemy = child.GetComponentInParent<Enemy>();
                enemy.isHit = true;

                child.GetComponent<Enemy>().isHit = true;
           }
        }
    }

}
