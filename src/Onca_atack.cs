/*
 * Trigger on the enemy's attack hitbox that deals dano to a Player-tagged collider carrying Vida;
 * colliders without Vida are ignored.
 */
using UnityEngine;

public class Onca_atack : MonoBehaviour
{
    public int dano = 1;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Vida vidaPlayer = collision.GetComponent<Vida>();

            if (vidaPlayer != null)
            {
                vidaPlayer.TomarDano(dano);
                Debug.Log("Player tomou dano da Onça!");
            }
        }
    }
}
