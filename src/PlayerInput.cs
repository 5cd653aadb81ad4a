/*
 * Turns touch or mouse and keyboard input into aiming and movement values. Start measures the
 * slider sprite to find a horizontal band (ymin to ymax) and x limits. In Update, a touch that
 * starts inside that band drags the player along x. A touch above a dead-zone line moves the touch
 * cursor and stores its world position in m_direction. Without touches, a Fire1 click above the
 * band aims, the MoveHorizontal axis sets m_moveDirection, and space sets m_shoot.
 */
using UnityEngine;

public class PlayerInput : MonoBehaviour
{
    [Header("Cursor")]
    public GameObject touchCursor; /**< Cursor projectile trajectory */ 
    
    [Header("Input")]
    public bool m_shoot;          /**< if the player should carry out an action */
    public Vector3 m_direction;   /**< Direction for projectile */
    public float m_moveDirection; /**<Movement of toilet lid slider */
    public bool isDrag;

    [Header("Player")]
    public GameObject slider;
    public GameObject player;
    public GameObject playerSprite;
    private float playerRadius;
    public Vector3 dragStart;
    public Vector3 dragEnd;
    public float zoneForControl = 3.0f;   

    
    [Header("DeadZone")]
    public float deadZoneVertical;
    public float maxLength;      
    public float minLength;
    public float ymax;
    public float ymin;

    /**
     * Determines the controls area and setting the lid's control area
     */
    void Start() {
      // The slider's top and bottom edges in world space give ymax and ymin. Its half-width minus
      // its centre x gives maxLength, and minLength mirrors it around zero.
      maxLength = slider.GetComponent<SpriteRenderer>().bounds.extents.x - slider.GetComponent<SpriteRenderer>().bounds.center.x;
      ymax = slider.GetComponent<SpriteRenderer>().bounds.extents.y + slider.GetComponent<SpriteRenderer>().bounds.center.y;
      ymin = slider.GetComponent<SpriteRenderer>().bounds.center.y - slider.GetComponent<SpriteRenderer>().bounds.extents.y;
      minLength = -maxLength;
        playerRadius = player.GetComponentInChildren<SpriteRenderer>().bounds.extents.x - player.GetComponentInChildren<SpriteRenderer>().bounds.center.x;
    }

    /**
     * Sets the shoot flag once the Bunker Controller's previous projectile is destroyed
     */
    public void Fire(){
        // Shooting is only allowed once the BunkerController on this object reports the previous
        // projectile destroyed.
        if(GetComponent<BunkerController>().isPreviousProjectileDestroyed == true){
                m_shoot = true;
            }
    }
    /**
     * Detect touch phase used by manipulation
     */
    void Update(){
        if(Input.touchCount > 0){
            Touch touch = Input.GetTouch (0);
            Vector3 pos = Camera.main.ScreenToWorldPoint (touch.position);
            Vector2 pos2D = new Vector2 (pos.x, pos.y);
            
            if (touch.phase == TouchPhase.Began) {
                // A touch that begins inside the slider band starts a drag. Otherwise it aims, but
                // only above the dead-zone line. That line is deadZoneVertical times the screen
                // height, converted to world y; for example, 0.2 on a 1000-pixel screen is screen
                // y 200.
                if  (pos2D.y < ymax && pos2D.y > ymin){
                   isDrag = true;
                } else if(pos2D.y > Camera.main.ScreenToWorldPoint(new Vector3(0, deadZoneVertical*Screen.height, 0)).y && !isDrag){
                touchCursor.transform.position = new Vector3 (pos.x, pos.y, 0);
                touchCursor.GetComponent<SpriteRenderer>().enabled = true;
                m_direction = pos;
                }
            }
            if (touch.phase == TouchPhase.Moved) {
                
                if(isDrag && pos2D.y < ymax && pos2D.y > ymin){
                    // The x position is clamped to ±maxLength. The sprite faces right for x > 0
                    // and is flipped for x ≤ 0.
                    float Xpos = Mathf.Clamp(pos2D.x, minLength, maxLength);
                    player.transform.position = new Vector3(Xpos, player.transform.position.y, 0);
                    
                    if(Xpos > 0){
                        playerSprite.GetComponent<SpriteRenderer>().flipX = false;
                    }
                    else{
                        playerSprite.GetComponent<SpriteRenderer>().flipX = true;
                    }
                } else if(pos2D.y > Camera.main.ScreenToWorldPoint(new Vector3(0, deadZoneVertical*Screen.height, 0)).y && !isDrag){
                    touchCursor.transform.position = new Vector3 (pos.x, pos.y, 0);
                    touchCursor.GetComponent<SpriteRenderer>().enabled = true;
                    m_direction = pos;
                    isDrag = false;
                }
            }
            
            // A resting or lifted finger updates the aim, unless it was dragging. It also ends any
            // drag, so the next touch decides again.
            if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Ended) {
                if(pos2D.y > Camera.main.ScreenToWorldPoint(new Vector3(0, deadZoneVertical*Screen.height, 0)).y && !isDrag){
                m_direction = pos;
                }
                isDrag = false;
                return;
            }
        }
// And the PC inputs using the mouse and keyboard
            else{
                 Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                if (Input.GetButtonDown("Fire1"))
                {
                    // With the mouse, aiming counts only for clicks above the slider's top edge.
                    if (pos.y > ymax) {

                        touchCursor.transform.position = new Vector3(pos.x, pos.y, 0);
                        touchCursor.GetComponent<SpriteRenderer>().enabled = true;
                        m_direction = pos;
                    }
                }

                m_moveDirection = Input.GetAxis("MoveHorizontal");
                if (Input.GetKeyDown("space")){
                    m_shoot = true;
                }

            }
        }
        
        // Checks if point lies outside the circle
        bool IsOutsideRadius(Vector3 center, float radius, Vector3 point){
            // Only x and y count; a distance exactly equal to radius is treated as outside.
            point.z = 0;
            center.z = 0;    // for 2D games only
            if ((point-center).magnitude < radius) {
                return false;
            }
            return true;
        }

}
