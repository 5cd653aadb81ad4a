/*
 * Drives the player's turret each physics step: it turns the turret toward the PlayerInput
 * direction, moves it sideways through its Rigidbody2D, and fires when shoot is set and the
 * GameController reports bullets left. Every frame, AimLine draws a two-point line along the
 * turret's facing. Fire clears isPreviousProjectileDestroyed, so the next shot waits until that
 * flag is set back to true.
 */
using UnityEngine;

public class BunkerController : MonoBehaviour
{
    [Header("Movement")]
    public float m_turnSpeedDegrees = 90;
    [Header("Gun")]
    public float m_shotsPerSeconds = 4;
    public float m_speed = 5;
    public GameObject m_spriteHold;
    public GameObject  m_projectile;
    public Transform m_muzzle;
    public bool isPowerUp = false;
    public GameObject m_turrent;
    public GameObject normalProjectile;

    [Header("AimLine")]
    public bool m_isHold = true;
    public float m_lineLength = 10;

    [SerializeField]
    private int maxIterations = 3;
    public bool isPreviousProjectileDestroyed = true;
    public LayerMask m_wall;
    public float m_originalLineLength;

    private int count;
    private float m_fireRate;
    private float m_degree;
    private float m_movement;
    private PlayerInput m_input;
    private float lastShot;
    private Rigidbody2D rb2D;
    private LineRenderer m_lineRender;

    void Start()
    {
        m_input = GetComponent<PlayerInput>();
        // Seconds between shots; 4 shots per second gives 0.25.
        m_fireRate = 1.0f / m_shotsPerSeconds;
        lastShot = 0;

        lastShot = 0f;
        rb2D = gameObject.GetComponent<Rigidbody2D>();

        m_lineRender = GetComponent<LineRenderer>();
        m_lineRender.SetWidth(0.1f, 0.1f);
        // Overrides any Inspector value, so the aim line is capped at 2 units, kept in
        // m_originalLineLength for AimLine.
        m_lineLength = 2f;
        m_originalLineLength = m_lineLength;
    }
    private void Update()
    {
        AimLine();
    }


    void FixedUpdate()
    {
        // Each step without a power-up resets the projectile to normalProjectile, so a projectile
        // set by PickupController lasts only while isPowerUp is true.
        if (!isPowerUp)
        {
            m_projectile = normalProjectile;
        }
        // Rotate the turret towards the mouse cursor
        Vector3 difference = m_input.m_direction - transform.position;
        float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
        // The sprite points along its local up, so 90 degrees is subtracted; a target straight to
        // the right (0 degrees) gives a rotation of -90 about Z.
        transform.rotation = Quaternion.AngleAxis(rotationZ - 90f, Vector3.forward);

       // Move the player
       m_movement = m_input.m_moveDirection* Time.deltaTime;
        if(m_movement < 0)
        {
           //left
           m_spriteHold.GetComponent<SpriteRenderer>().flipX = true;
            // m_movement is negative here, so -m_movement is positive and Vector2.left moves the
            // body left.
            rb2D.MovePosition(rb2D.position + Vector2.left * -m_movement * m_speed);
        }
        else if(m_movement > 0)
        {
           //right
           rb2D.MovePosition(rb2D.position + Vector2.right * m_movement * m_speed);
           m_spriteHold.GetComponent<SpriteRenderer>().flipX = false;
        }

        if (m_input.m_shoot && isPreviousProjectileDestroyed == true && GameObject.Find("GameController").GetComponent<GameController>().BulletCount > 0)
        {
            // Clearing the flag consumes the press, so one click fires once.
            m_input.m_shoot = false;
            Fire();
            GameObject.Find("AudioController").GetComponent<AudioController>().PlayOnceAudioByPath("Music/RicoChef_KnifeThrow");
        }

    }

    float Angle(Vector2 vector)
    {
        return Mathf.Atan2(vector.y, vector.x) * Mathf.Rad2Deg;
    }

 
    //controls fireing process
    void Fire()
    {
        isPreviousProjectileDestroyed = false;
        Destroy(GameObject.Find("TrailHolder"));
        Instantiate(m_projectile, m_muzzle.position, m_muzzle.transform.rotation);
        lastShot = Time.time;
        isPowerUp = false;

    }
    //aiming
    private void AimLine()
    {
        //line render
        m_lineRender.SetVertexCount(2);
        m_lineRender.SetPosition(0, transform.position);
        m_lineRender.enabled = true;

        Vector3 mouseLocation = GameObject.Find("Cursor").transform.position;
        // The line takes the shorter of the original length and the cursor distance; with length 2
        // and the cursor 1.5 away, it is 1.5.
        if (m_originalLineLength > Vector3.Distance(transform.position, mouseLocation))
        {
            m_lineLength = Vector3.Distance(transform.position, mouseLocation);
        }
        else
        {
            m_lineLength = m_originalLineLength;
        }
        // Rotating Vector3.up by the turret rotation gives the aim direction, which matches the
        // -90 offset in FixedUpdate.
        Vector2 EndPosition = transform.rotation * Vector3.up * m_lineLength + transform.position;
        m_lineRender.SetPosition(1, EndPosition);
        Color startColor = new Color(0, 0, 0, 1);
        Color endColor = new Color(1, 1, 1, 0);
        m_lineRender.SetColors(startColor, endColor);
    }

    //check if raycast hit wall
    bool RayCast(Vector2 position, Vector2 direction)
    {
        var contactFilter2D = new ContactFilter2D();
        contactFilter2D.SetLayerMask(m_wall);
        var raycastHit2D = Physics2D.Raycast(position, direction, m_lineLength, m_wall);

        //if it hits wall, add vertex count
        if (raycastHit2D && count <= maxIterations - 1)
        {
            count++;
            var reflectVector = Vector2.Reflect(direction, raycastHit2D.normal);
            m_lineRender.SetVertexCount(count + 1);
            m_lineRender.SetPosition(count, raycastHit2D.point);

            // Stepping one unit along the reflection starts the next ray away from the wall it
            // just hit.
            var origin = raycastHit2D.point + reflectVector;

            RayCast(origin, reflectVector);

            return true;
        }


        // On a miss, the line ends at full length from the last origin, one vertex after the hits.
        if (!raycastHit2D)
        {
            m_lineRender.SetVertexCount(count + 2);
            m_lineRender.SetPosition(count + 1, position + direction * m_lineLength);
        }

        return false;

    }

}
