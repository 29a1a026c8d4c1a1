/*
 * Player attack trigger that applies damage to Enemy-tagged colliders carrying Onca. Habilidades
 * sets damage to 2 during its dash and back to 1 afterwards.
 */
using UnityEngine;

public class PlayerAtack_Hitbox : MonoBehaviour
{
    [Header("Dano aplicado por este hitbox")]
    public int damage = 1;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("Enemy"))
            return;

        Onca onca = collision.GetComponent<Onca>();
        if (onca != null)
        {
            onca.TakeDamage(damage);
            Debug.Log($"Inimigo atingido! Dano: {damage}");
        }
    }
}
