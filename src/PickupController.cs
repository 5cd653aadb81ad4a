/*
 * Grants the explosion-knife power-up. Gaining it shows a button, and pressing that button gives
 * the knife to the player's BunkerController and hides the button again.
 */
using UnityEngine.UI;
using UnityEngine;

public class PickupController : MonoBehaviour
{
    [Header("Button")]
    public Button explosionButton;
    public Button powerUp2;

    [Header("PickUpInScene")]
    public GameObject pickup1;
    public GameObject pickup2;

    [Header("PowerUpObj")]
    public GameObject explosionKnife;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void GainExplosionKnife()
    {
        explosionButton.gameObject.SetActive(true);
    }

    public void EnableExplosionKnief()
    {
        GameObject player = GameObject.FindWithTag("player");
        // BunkerController fires this projectile once; Fire then clears isPowerUp, and FixedUpdate
        // restores normalProjectile.
        player.GetComponent<BunkerController>().m_projectile= explosionKnife;
        player.GetComponent<BunkerController>().isPowerUp = true;
        explosionButton.gameObject.SetActive(false);

    }
}
