/*
 * Runs a three-hit melee combo on Space. Each hit zeroes velocity, steps the player forward, shows
 * the hitbox for hitboxActiveTime, then waits that stage's duration. A press during a hit is
 * buffered and chains the next stage; otherwise the combo ends. Input is ignored under
 * Movimentar.specialLock, and Habilidades cancels everything through ForceStopAttack.
 */
using System.Collections;
using UnityEngine;

public class PlayerCombatBuffered : MonoBehaviour
{
    [Header("Combo Settings")]
    public float comboResetTime = 0.8f;
    public float hitboxActiveTime = 0.15f;

    [Header("Duração de cada ataque")]
    public float attack1Duration = 0.35f;
    public float attack2Duration = 0.45f;
    public float attack3Duration = 0.6f;


    [Header("References")]
    public GameObject hitbox;

    [Header("Attack Teleport")]
    public float teleportDistance = 0.4f;

    private Animator anim;
    private Rigidbody2D rb;
    private Movimentar moveScript;

    private bool isAttacking = false;
    private bool queuedInput = false;
    private int attackIndex = 1;
    private float lastAttackTime = 0f;

    void Start()
    {
        anim = GetComponentInChildren<Animator>();
        rb = GetComponent<Rigidbody2D>();
        moveScript = GetComponent<Movimentar>();

        hitbox.SetActive(false);
    }

    void Update()
    {
        if (moveScript.specialLock) // NÃO faz combo com Habilidades (investidas)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            OnAttackInput();
        }

        if (!isAttacking && Time.time - lastAttackTime > comboResetTime)
        {
            attackIndex = 1;
        }
    }

    void OnAttackInput()
    {
        if (!isAttacking)
        {
            StartCoroutine(AttackRoutine());
        }
        else
        {
            // Only one press is remembered, so extra presses during the same hit count as one.
            queuedInput = true;
        }
    }

    IEnumerator AttackRoutine()
    {
        isAttacking = true;
        queuedInput = false;

        rb.velocity = Vector2.zero;

        anim.SetBool("isAttacking", true);
        anim.SetInteger("attackIndex", attackIndex);

        // ------ TELEPORTE LEVE PARA A FRENTE ------
        float dir = Mathf.Sign(transform.localScale.x);
        // Moves the transform directly rather than through physics, in the facing direction taken
        // from the scale sign. Three hits travel 1.2 units at the default 0.4.
        transform.position += new Vector3(dir * teleportDistance, 0, 0);
        // -------------------------------------------

        hitbox.SetActive(true);
        // Each stage takes hitboxActiveTime plus that stage's duration: 0.5, 0.6 and 0.75 s by
        // default.
        yield return new WaitForSeconds(hitboxActiveTime);
        hitbox.SetActive(false);

        // define o tempo de duração DO COMBO ATUAL
        float currentAttackDuration = attack1Duration;

        if (attackIndex == 2)
            currentAttackDuration = attack2Duration;

        if (attackIndex == 3)
            currentAttackDuration = attack3Duration;


        // espera terminar o estágio atual do combo
        yield return new WaitForSeconds(currentAttackDuration);


        // agora decide se continua o combo ou termina
        lastAttackTime = Time.time;

        if (queuedInput)
        {
            // Wraps 3 back to 1, so steady presses keep cycling through 1, 2, 3, 1.
            attackIndex++;
            if (attackIndex > 3)
                attackIndex = 1;

            queuedInput = false;
            // The next routine starts while isAttacking stays true, so Update keeps queueing
            // presses instead of starting a parallel attack.
            StartCoroutine(AttackRoutine());
            yield break;
        }

        // Finaliza o combo
        isAttacking = false;
        anim.SetBool("isAttacking", false);

        if (attackIndex == 2 || attackIndex == 3)
            attackIndex = 1;
    }

    /// Força a cancelação total do ataque e reseta flags se das habilidades.
    public void ForceStopAttack()
    {
        // Stopping all coroutines here also breaks the combo chain, because each stage starts its
        // successor.
        StopAllCoroutines();

        isAttacking = false;
        anim.SetBool("isAttacking", false);

        hitbox.SetActive(false);

        // garante destrancar movimentação  pq eu fico que nem lesado e esqueço disso
        moveScript.movementLocked = false;
    }
}
