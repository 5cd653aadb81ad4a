using UnityEngine;

/**
 * NewProjectile's logic for bouncing off walls.
 */ 
public class NewProjectile : MonoBehaviour
{
    public bool isDetached = false;
    public bool isSpecialProjectile = false;

    /** Assigns player to player variable for trail renderer */ 
    public GameObject player;
    private int hitCount = 0;
    public int maxHitCount = 14;
    public float speed = 5f;
    public float magnitude = 100;
    
    // Start is called before the first frame update
    void Awake(){
        // Pushed in Awake, so it moves from Instantiate on using the spawn rotation's up. This
        // happens before the caller assigns player.
        GetComponent<Rigidbody2D>().AddForce(transform.up * speed, ForceMode2D.Impulse);
    }
    void FixedUpdate(){
        
    }

    // Once the projectile is gone, on any of its paths, its player can shoot again.
    void OnDestroy(){
        if(player != null){
            player.GetComponent<Player>().isAbleToShoot = true;
        }
    }

    //Collision/Bounce logic for projectile.
    //These if statements determine the direction of the projectile.
    private void OnCollisionEnter2D(Collision2D collision)
    {
        //hitCount determines number of hits.
        if (collision.gameObject.tag == "Wall"){
            // Wall hits are counted by tag. The 14th, with the default maxHitCount, ends the
            // projectile in this same call.
            hitCount++;
        }

        if (collision.gameObject.tag == "Ground"){
            // Ground removes the projectile after 0.5 s. It can still hit things until then.
            Destroy(gameObject, 0.5f);
        }

        // Knock-back and trail detaching only happen when player is set. The projectile is
        // destroyed either way.
        if (collision.gameObject.tag == "Enemy" 
         || collision.gameObject.tag == "Trap" 
         || hitCount >= maxHitCount){
            //player is not null when hitting objects.
            if(player != null){
                //push back enemy's away from the proejctile
                Vector3 dir = transform.position - collision.collider.gameObject.transform.position;
                dir.Normalize();
                Rigidbody2D body = collision.collider.gameObject.GetComponent<Rigidbody2D>();
                if (body != null){
                    body.AddForce(-dir * magnitude, ForceMode2D.Impulse);
                }
            
                //Detach projectiles from renderer if the projectile isn't a special projectile(explosive).
                if (!isSpecialProjectile){
                    if (transform.childCount > 0){
                        if(!isDetached ){
                            if(transform.GetChild(0).gameObject != null){
                                isDetached = true;
                                // Renamed so Player can find the trail by name and remove it on
                                // the next shot. isDetached stops this from happening twice.
                                transform.GetChild(0).gameObject.name = "previousTrail";
                                transform.DetachChildren();
                            }
                        }
                    }
                }
            }
            
            Destroy(this.gameObject);
        }
     
    }
   
}
