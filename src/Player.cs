using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/**
 * Player's toilet lid.
 * With functions for moving the lid, fire a projectile.
 */ 
public class Player : MonoBehaviour{
    /**
     * enemyCounter is for how many enemy's are on the level' scene.
     */ 
    public int enemyCount;
    public bool isAbleToShoot = true;
    private float rotationZ;
    private GameObject projectile;
  
    /// <summary>
    /// The projectile prefab must exist at Resources/Prefabs/Projectile.
    /// </summary>
    void Start(){
        //show the first child's sprite
        transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
        projectile = Resources.Load<GameObject>("Prefabs/Projectile");
    }

    // Update is called once per frame
    void Update(){
        //loads next scene when enemy counter hits zero.
        if (enemyCount <= 0){
            
            Camera.main.GetComponent<LoadNext>().LoadNextLevel();
        }
        // The UI object named "EnemyCount" is looked up every frame and must exist.
        GameObject.Find("EnemyCount").GetComponent<Text>().text = "" + enemyCount;
        if (isAbleToShoot)
        {
            transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
        }
        if ( !isAbleToShoot)
        {
            transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
        }

        if (Input.GetKeyDown(KeyCode.Space) && isAbleToShoot){
            // `*=` turns the lid 90° as well. The last lines of Update restore its z angle from
            // rotationZ in the same frame.
            GameObject proj = Instantiate(projectile, transform.position, transform.rotation *= Quaternion.Euler(0, 0, 90));
            proj.GetComponent<NewProjectile>().player = gameObject;
            // No further shot can fire until isAbleToShoot is set true again, which also hides the
            // first child's sprite.
            isAbleToShoot = false;
            if(GameObject.Find("previousTrail") != null){
                Destroy(GameObject.Find("previousTrail"));
            }
        }

        //limits how far the player can tilt
        //the lid rotation is clamped between -80 and 80 degrees
        rotationZ += Input.GetAxis("Horizontal") * 1.5f;
        rotationZ = Mathf.Clamp(rotationZ, -80, 80);
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, -rotationZ);
    }
}
