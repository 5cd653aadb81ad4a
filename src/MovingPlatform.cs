/*
 * Moves a platform back and forth horizontally between two end markers by setting its Rigidbody2D
 * velocity each frame.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    public Transform end1;
    public Transform end2;
    public float moveSpeed = 3;
    public bool isHorzontional = true;
    public bool moveRight = true;

    public float maxpos;
    public float minpos;

    private Rigidbody2D rb2d;

    // Update is called once per frame
    void Update()
    {

        // Direction flips only after the platform passes a limit, so it can overshoot by one
        // frame's travel before turning.
        if (isHorzontional && transform.position.x < minpos)
        {
            moveRight = true;
        }
        if (isHorzontional && transform.position.x > maxpos)
        {
            moveRight = false;
        }

        if (moveRight && isHorzontional == true)
        {
            rb2d.velocity = new Vector2(moveSpeed, 0);
        }
        else if (!moveRight && isHorzontional == true)
        {
            rb2d.velocity = new Vector2(-moveSpeed, 0);
        }
    }
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        if (isHorzontional)
        {
            // Limits are inset by the sprite's half-width, so the platform's edges, not its
            // center, stop at end1 and end2.
            minpos = end1.position.x + GetComponent<SpriteRenderer>().bounds.extents.x;
            maxpos = end2.position.x - GetComponent<SpriteRenderer>().bounds.extents.x;
        }
    }
}
