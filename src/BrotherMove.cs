/*
 * Moves the brother in two dimensions from the object named Variable Joystick. Update samples both
 * axes each frame. While canMove is set, Move applies horizontal motion with facing flips and Fly
 * applies vertical motion. Facing is kept in m_FacingRight and shown by negating localScale.x.
 */
using UnityEngine;

public class BrotherMove : MonoBehaviour
{
    float moveFactor;
    float moveSpeed;
    float flyFactor;
    public bool m_FacingRight;
    SpriteRenderer spriteRenderer;
    public bool canMove = false;
    public Animator animator;

    public Joystick joystick;
    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        moveSpeed = 3f;
        canMove = true;
        joystick = GameObject.Find("Variable Joystick").GetComponent<Joystick>();
    }

    void Update()
    {
        moveFactor = joystick.Horizontal;
        flyFactor = joystick.Vertical;
        if (canMove)
        {
            Move();
            Fly();
        }
    }

    void Move()
    {
        // A zero input matches neither branch, so he keeps his last facing.
        if (moveFactor > 0 && !m_FacingRight)
        {
            Flip();
        }
        else if (moveFactor < 0 && m_FacingRight)
        {
            Flip();
        }

        Vector3 moveDirectionX = Vector3.right * moveFactor;
        // Lerp with t = Time.deltaTime moves him moveFactor × 3 × deltaTime. For example, 0.5
        // input at 0.02 s per frame moves him 0.03 units.
        transform.position = Vector2.Lerp(transform.position, transform.position + moveDirectionX * moveSpeed, Time.deltaTime);
    }

    public void Flip()
    {
        m_FacingRight = !m_FacingRight;
        transform.localScale = Vector3.Scale(transform.localScale, new Vector3(-1, 1, 1));
    }

    void Fly()
    {
        Vector3 moveDirectionY = Vector3.up * flyFactor;
        transform.position = Vector2.Lerp(transform.position, transform.position + moveDirectionY * moveSpeed, Time.deltaTime);
    }
}
