/*
 * Enemy that moves horizontally at constant speed from the side chosen by its spawner and destroys
 * itself after 30 s. Touching the player deals damage and turns off the player's capsule collider
 * for reappearTime. A PlayerAttack hit flashes it and destroys it a second later. Start and
 * OnDestroy keep TucanoSpawner's shared count in step.
 */
using System.Collections;
using UnityEngine;

public class Tucano : MonoBehaviour
{
    [Header("Movimentação")]
    public float speed = 4f;
    public bool startFromRight;

    [Header("Dano")]
    public int damageToPlayer = 1;
    public float reappearTime = 0.25f;

    [Header("Referências")]
    private Rigidbody2D rb;
    private SpriteRenderer sr;

    private bool canDealDamage = true;

    [Header("Comportamento pós ataque")]
    private CapsuleCollider2D playerCollider;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        sr = GetComponentInChildren<SpriteRenderer>();

        float dir = startFromRight ? -1 : 1;
        // startFromRight makes it move toward negative x. The spawner sets that flag right after
        // Instantiate, before Start runs.
        rb.velocity = new Vector2(speed * dir, 0);

        sr.flipX = startFromRight;

        Destroy(gameObject, 30f);

        TucanoSpawner.currentTucanoCount++;
    }

    void OnDestroy()
    {
        // The guard keeps the shared count from going negative.
        if (TucanoSpawner.currentTucanoCount > 0)
            TucanoSpawner.currentTucanoCount--;

        // A routine cut short by destruction would leave the player's capsule off.
        if (!canDealDamage && playerCollider != null)
            playerCollider.enabled = true;
    }


    void OnTriggerEnter2D(Collider2D collision)
    {
        // causa dano no player 
        if (canDealDamage && collision.CompareTag("Player"))
        {
            Vida vida = collision.GetComponent<Vida>();
            if (vida != null)
            {
                vida.TomarDano(damageToPlayer);

                // With the capsule off, the player passes through instead of being hit again on
                // the next contact, and canDealDamage blocks further hits from this object
                // meanwhile.
                playerCollider = collision.GetComponent<CapsuleCollider2D>();
                StartCoroutine(DisablePlayerCollider());
            }
        }

        // interação com hitbox do player  
        if (collision.CompareTag("PlayerAttack"))
        {
            FlashDamage flash = GetComponent<FlashDamage>();
            if (flash != null)
                flash.Flash();

            Destroy(gameObject, 1f);
        }
    }

    IEnumerator DisablePlayerCollider()
    {
        canDealDamage = false;

        if (playerCollider != null)
            playerCollider.enabled = false;

        yield return new WaitForSeconds(reappearTime);

        if (playerCollider != null)
            playerCollider.enabled = true;

        canDealDamage = true;
    }
}
