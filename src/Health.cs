using UnityEngine;

public class Health : MonoBehaviour
{
    public int maxHealth;
    public int currentHealth;
    public bool isDead;
    // Start is called before the first frame update
    void Start()
    {
        currentHealth = maxHealth;
    }

    // Update is called once per frame
    void Update()
    {
        // Checked each frame; isDead stays true and destruction follows 0.1 seconds later.
        if (currentHealth <= 0)
        {
            isDead = true;
            Destroy(gameObject, 0.1f);
        }
    }

    public void TakeDamage(int Damage)
    {
        // Not clamped, so health can drop below zero.
        currentHealth -= Damage;
    }
}
