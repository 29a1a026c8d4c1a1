/*
 * Runs the player's horizontal movement, facing and jumps from input, and feeds velocity and a
 * grounded flag to the Animator. Input is skipped while movementLocked or specialLock is set, as
 * Habilidades does during its abilities, but the animator updates still run every frame.
 */
using UnityEngine;

public class Movimentar : MonoBehaviour
{
    [Header("Movimentação")]
    public float speed = 3f;
    public float jumpForce = 8f;
    private bool isFacingRight = true;
    [SerializeField] private Rigidbody2D rb;
    [SerializeField] private Animator anim;
    public int pulosExtras = 1;
    private int puloSobra;
    private bool groundCheckJump;
    [HideInInspector] public bool movementLocked = false;
    [HideInInspector] public bool specialLock = false;


    // Update is called once per frame
    void Update()
    {
        // Se o movimento estiver bloqueado, não faz nada
        if (!movementLocked && !specialLock)
        {
            Movimentacao();
        }
        MoveAnim();
        JumpAnim();
        isGroundCheck();
    }

    private void Movimentacao()
    {
        float move = Input.GetAxisRaw("Horizontal");
        rb.velocity = new Vector2(move * speed, rb.velocity.y);

        // Virar o personagem
        if (move > 0 && !isFacingRight)
        {
            Flip();
        }
        else if (move < 0 && isFacingRight)
        {
            Flip();
        }

        // puloSobra starts at 0, so the first jump needs a Ground contact; each press spends one
        // jump.
        if (Input.GetButtonDown("Jump") && puloSobra > 0)
        {
            rb.velocity = new Vector2(rb.velocity.x, jumpForce);
            puloSobra--;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Every new contact with a Ground-tagged collider refills the count, from any side.
        if(collision.gameObject.CompareTag("Ground"))
        
            puloSobra = pulosExtras;
        
    }

    private void Flip()
    {
        isFacingRight = !isFacingRight;
        Vector3 localScale = transform.localScale;
        localScale.x *= -1;
        transform.localScale = localScale;
    }

    private void MoveAnim()
    {
        anim.SetFloat("HorizontalAnim", Mathf.Abs(rb.velocity.x));
    }

    private void JumpAnim() { 
        anim.SetFloat("VerticalAnim", rb.velocity.y);
        anim.SetBool("groundCheck", groundCheckJump);
    }

    private void isGroundCheck() {

        // Grounded here means a full jump count, not contact. With pulosExtras 1, the flag turns
        // false at a jump and true again at the next Ground contact, and walking off a ledge
        // leaves it true.
        if (puloSobra == pulosExtras)
        {
            groundCheckJump = true;
        }
        else {
            groundCheckJump = false;
        }

    }

    public void LockMovement()
    {
        movementLocked = true;
        // Zeroing velocity also cancels a jump in progress.
        rb.velocity = Vector2.zero;  // Para o personagem imediatamente
    }

    public void UnlockMovement()
    {
        movementLocked = false;
    }
}
