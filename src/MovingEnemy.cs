using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Patrols back and forth along its own right axis until the Enemy on the same object is hit, then
/// falls under gravity.
/// </summary>
public class MovingEnemy : MonoBehaviour{
    /// <summary>
    /// Movement speed for enemy prefabs. 
    /// </summary>
    [Range(1, 10)]
    public float speed = 1f;
    /// <summary>
    /// Time between direction changes.
    /// </summary>
    [Range(0.1f, 10)]
    public float time = 1f;
    /// <summary>
    /// Determines if the enemy prefabs are either set to the right or left.
    /// </summary>
    public bool isMovingRight = true;
    /// <summary>
    /// Enemy isHit to determine if the enemy is hit or not.
    /// </summary>
    public bool isHit = false;
    private Rigidbody2D rb2d;

    /// <summary>
    /// Starts the direction changes
    /// also determines movement restrictions.
    /// </summary>
    void Start(){
        rb2d = GetComponent<Rigidbody2D>();
        // The flip timer runs as its own coroutine, reversing direction every `time` seconds.
        StartCoroutine(ChangeDirection());
        // Freezing y and rotation keeps the patrol level, and gravity cannot pull it off its line.
        rb2d.constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionY;

        foreach (Transform child in transform)
        {
            Rigidbody2D childRB = child.GetComponent<Rigidbody2D>();
            // Like the parent, children freeze y and rotation. Every child needs a Rigidbody2D.
            childRB.constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionY;
        }

    }
    /// <summary>
    /// Moves the enemy each physics step until it is hit.
    /// </summary>
    private void FixedUpdate()
    { 
        // Copied from Enemy every step. ChangeDirection reads this copy, not Enemy.
        isHit = GetComponent<Enemy>().isHit;

        if (!isHit)
        {
            
            if (isMovingRight == true)
            {
                // Velocity is set, not added, so speed stays constant. It follows transform.right,
                // so a rotated enemy patrols along its tilt.
                rb2d.velocity = transform.right * speed;
            }
            else if (isMovingRight == false)
            {
                rb2d.velocity = transform.right * -speed;
            }


        }
        else if (isHit)
        {
            // Once hit, velocity is no longer driven, and gravity plus free constraints let it
            // fall to Ground.
            rb2d.gravityScale = 1f;
            rb2d.constraints = RigidbodyConstraints2D.None;
        }

       
    }
    /// <summary>
    /// Change directions repeatedly after each interval.
    /// </summary>
    /// <returns></returns>
    private IEnumerator ChangeDirection(){
        // Checked only before the wait, so one last flip can happen after a hit before the chain
        // stops.
        if (isHit == false)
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


}
