using UnityEngine;

/// <summary>
/// The sister's character controller: runs at the speed it is given, faces the way she runs and
/// jumps from the ground, or in the air while twoJump is set.
/// </summary>
public class CC2D : MonoBehaviour
{
    public float m_JumpForce = 400f;
    public float k_GroundedRadius = 0.2f;
    public bool m_FacingRight = true;
    public bool isGounded;
    public bool twoJump;
    Rigidbody2D m_Rigidbody2D;
    Transform m_GroundCheck;

    void Awake()
    {
        m_Rigidbody2D = GetComponent<Rigidbody2D>();
        m_GroundCheck = transform.Find("GroundCheck");
    }

    void FixedUpdate()
    {
        // Grounded while a solid collider other than her own overlaps the circle at her feet.
        isGounded = false;
        Collider2D[] colliders = Physics2D.OverlapCircleAll(m_GroundCheck.position, k_GroundedRadius);
        foreach (Collider2D col in colliders)
        {
            if (col.gameObject != gameObject && !col.isTrigger)
            {
                isGounded = true;
            }
        }
    }

    public void Move(float move, bool jump)
    {
        // The vertical velocity is kept so that gravity and jumps go on.
        m_Rigidbody2D.velocity = new Vector2(move, m_Rigidbody2D.velocity.y);
        if ((move > 0 && !m_FacingRight) || (move < 0 && m_FacingRight))
        {
            Flip();
        }
        if (jump && (isGounded || twoJump))
        {
            isGounded = false;
            m_Rigidbody2D.AddForce(new Vector2(0f, m_JumpForce));
        }
    }

    void Flip()
    {
        m_FacingRight = !m_FacingRight;
        transform.localScale = Vector3.Scale(transform.localScale, new Vector3(-1, 1, 1));
    }
}
