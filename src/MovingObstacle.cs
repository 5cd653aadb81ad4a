/*
 * Moves the body sideways at a constant speed and reverses direction every `time` seconds. A
 * coroutine flips isMovingRight, and FixedUpdate turns that flag into a velocity along
 * transform.right.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovingObstacle : MonoBehaviour
{
    [Range(1, 10)]
    public float speed = 1f;
    [Range(0.1f, 10)]
    public float time = 1f;

    private Rigidbody2D rb2d;
    public bool isMovingRight = true;

    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        StartCoroutine(ChangeDirection());
    }
    private void FixedUpdate()
    {
        if (isMovingRight == true)
        {
            // Velocity is set anew on every physics step, so a collision cannot change the speed
            // for long.
            rb2d.velocity = transform.right * speed;
        }
        else if (isMovingRight == false)
        {
            rb2d.velocity = transform.right * -speed;
        }
    }
    /// <summary>
    /// Each run waits, flips the direction and starts itself again; with time = 1 the direction
    /// changes every second for as long as the component runs.
    /// </summary>
    private IEnumerator ChangeDirection()
    {
        yield return new WaitForSeconds(time);
        if (isMovingRight == true)
        {
            isMovingRight = false;
        }
        else if (isMovingRight == false)
        {
            isMovingRight = true;
        }
        StartCoroutine(ChangeDirection());
    }
}
