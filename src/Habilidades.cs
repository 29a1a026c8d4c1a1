using System.Collections;
using UnityEngine;

public class Habilidades : MonoBehaviour
{
    private Rigidbody2D rb;
    private Movimentar move;
    private PlayerCombatBuffered combat;
    private Energy energy;
    private Animator anim;

    private bool isDashing = false;  // Controle de ataque em dash
    private bool isSuperJumping = false;  // Controle do super pulo

    [Header("Super Pulo")]
    public float superJumpForce = 20f;
    public float superJumpPrepTime = 0.3f;

    [Header("Investida Especial")]
    public float dashForce = 15f;
    public float dashDuration = 0.15f;
    public GameObject dashHitbox;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        move = GetComponent<Movimentar>();
        combat = GetComponent<PlayerCombatBuffered>();
        energy = GetComponent<Energy>();
        anim = GetComponentInChildren<Animator>();
    }

    void Update()
    {
        // Shift + W / Seta pra cima
        if (Input.GetKey(KeyCode.LeftShift))
        {
            if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
            {
                TrySuperJump();
            }
        }

        // Shift + Espaço → Ataque em dash
        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.Space))
        {
            TryDashAttack();
        }

    }

    // SUPER PULO
    void TrySuperJump()
    {
        // isSuperJumping blocks a second jump during the preparation, and energy is spent only
        // when a jump can start. Nothing here refunds it.
        if (!isSuperJumping && energy.UseEnergy(1))
            StartCoroutine(SuperJumpRoutine());
    }

    IEnumerator SuperJumpRoutine()
    {
        isSuperJumping = true;

        // Ends any combo, so its routine cannot zero velocity or shift the player mid-jump. It
        // also clears movementLocked.
        combat.ForceStopAttack();
        // specialLock blocks both Movimentar input and melee input until the jump fires.
        move.specialLock = true;
        rb.velocity = Vector2.zero;

        anim.SetBool("isSuperJump", true);

        yield return new WaitForSeconds(superJumpPrepTime);

        anim.SetBool("isSuperJump", false);

        // Vertical speed is zeroed first, so the impulse gives the same rise whatever the prior
        // velocity.
        rb.velocity = new Vector2(rb.velocity.x, 0);
        // An impulse changes velocity by force over mass, so 20 on a mass-1 body means 20 units/s
        // upward.
        rb.AddForce(Vector2.up * superJumpForce, ForceMode2D.Impulse);

        move.specialLock = false;
        isSuperJumping = false;
    }

    // INVESTIDA ATAQUE
    void TryDashAttack()
    {
        // isDashing blocks overlapping dashes, and energy is spent only when a dash can start.
        if (!isDashing && energy.UseEnergy(1))
            StartCoroutine(DashRoutine());
    }

    IEnumerator DashRoutine()
    {
        isDashing = true;

        // PARA ataques convencionais
        combat.ForceStopAttack();
        move.specialLock = true;

        // animação de ataque especial
        anim.SetBool("isSpecialDash", true);


        // aumenta o dano da hitbox temporariamente
        PlayerAtack_Hitbox hit = dashHitbox.GetComponent<PlayerAtack_Hitbox>();
        // Raised to 2 for the dash, and after the dash it is set to 1.
        hit.damage = 2;

        // garante estado limpo
        rb.velocity = Vector2.zero;

        // direção do player via scale.x
        float dir = Mathf.Sign(transform.localScale.x);

        // movimento
        rb.AddForce(new Vector2(dir * dashForce, 0f), ForceMode2D.Impulse);

        // ativa hitbox só por um instante
        yield return new WaitForSeconds(0.02f);

        dashHitbox.SetActive(true);

        // mantém a hitbox ativa durante o tempo do "investida"
        float elapsed = 0f;
        while (elapsed < dashDuration)
        {
            elapsed += Time.deltaTime;
            yield return null;
        }

        dashHitbox.SetActive(false);

        // restaura o dano original
        hit.damage = 1;

        anim.SetBool("isSpecialDash", false);
        move.specialLock = false;
        isDashing = false;
    }
}
