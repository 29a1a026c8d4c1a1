/*
 * Enemy that faces the player every frame. Within detectDistance it either runs at the player
 * horizontally or, within attackDistance, runs a timed lunge that enables hitbox_atack.
 * TakeDamage, called by PlayerAtack_Hitbox, lowers life and destroys the object at zero or below.
 */
using System.Collections;
using UnityEngine;

public class Onca : MonoBehaviour
{
    public Transform player;
    public GameObject hitbox_atack;

    public float detectDistance = 4f;
    public float chaseDistance = 3f;
    public float attackDistance = 2f;

    public float speed = 3.5f;

    public float attackForce = 5f;

    public int life = 2;

    private Rigidbody2D rb;
    private Vector2 startPosition;
    private bool isAttacking = false;

    private SpriteRenderer sprite;
    private Animator anim;
    public FlashDamage flashEffect;

    void Start()
    {
        anim = GetComponentInChildren<Animator>();
        rb = GetComponent<Rigidbody2D>();
        startPosition = transform.position;
        sprite = GetComponentInChildren<SpriteRenderer>();
    }

    void Update()
    {
        float dist = Vector2.Distance(transform.position, player.position);
        FlipTowardsPlayer();

        // Beyond detectDistance nothing here sets velocity. With the defaults, distances above 2
        // up to 4 chase, and 2 or less attack.
        if (dist <= detectDistance && !isAttacking)
        {
            if (dist <= attackDistance)
            {
                // isAttacking is set before the routine's first yield, so this fires once per
                // attack.
                StartCoroutine(Attack());
            }
            else if (dist <= detectDistance && dist > attackDistance)
            {
                ChasePlayer();
            }

            if (!isAttacking && dist > attackDistance)
            {
                anim.SetFloat("speed", Mathf.Abs(rb.velocity.x));
            }
        }
    }


    void ChasePlayer()
    {
        Vector2 dir = (player.position - transform.position).normalized;

        rb.velocity = new Vector2(dir.x * speed, rb.velocity.y);

        anim.SetFloat("speed", Mathf.Abs(rb.velocity.x));

    }

    IEnumerator Attack()
    {
        if (isAttacking) yield break;
        isAttacking = true;
        rb.velocity = Vector2.zero;
        anim.SetBool("attacking", true);
        anim.SetFloat("speed", 0);

        // Timeline: a 0.25 s wind-up at rest, then a lunge with the hitbox on for 0.4 s, then 0.4
        // s of recovery before isAttacking clears, about 1.05 s in all.
        yield return new WaitForSeconds(0.25f);
        hitbox_atack.SetActive(true);

        Vector2 dir = (player.position - transform.position).normalized;
        // The upward push is always attackForce. The sideways push is dir.x times attackForce,
        // which is smaller when the player is far above or below.
        rb.AddForce(new Vector2(dir.x * attackForce, attackForce), ForceMode2D.Impulse);

        yield return new WaitForSeconds(0.4f);
        hitbox_atack.SetActive(false);
        anim.SetBool("attacking", false);

        yield return new WaitForSeconds(0.4f);
        isAttacking = false;
    }

    void FlipTowardsPlayer()
    {
        if (player == null) return;

        if (player.position.x > transform.position.x)
            sprite.flipX = false;   // olha para direita
        else
            sprite.flipX = true; // olha para esquerda
    }

    public void TakeDamage(int dano)
    {
        life -= dano;

        if (flashEffect != null)
            flashEffect.Flash();

        if (life <= 0)
        {
            Destroy(gameObject);
        }
    }
}
