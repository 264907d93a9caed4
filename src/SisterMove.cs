/*
 * Controls the sister's movement. FixedUpdate reads the horizontal axis and sets the horizontal
 * velocity while keeping the vertical one. It applies a jump force when a press buffered by Update
 * coincides with being grounded. OnCollisionEnter2D decides when she has landed.
 */
using UnityEngine;

public class SisterMove : MonoBehaviour
{
    private float moveFactor;
    private SpriteRenderer spriteRenderer;   
    public bool isGrounded;
    private float speed;
    private Rigidbody2D rigid2D;
    private bool lastIsGrounded;
    private bool jumpPressed;
    public float jumpForce;
    public void Start()
    {        
        rigid2D = this.GetComponent<Rigidbody2D>();
        spriteRenderer = this.GetComponent<SpriteRenderer>();
        speed = 5f;
        jumpForce = 4000f;
        isGrounded = true;
        lastIsGrounded = true;
    }    

    private void Update()
    {
        // Button-down holds for one rendered frame, so it is caught here and spent by the next
        // physics step.
        if (Input.GetButtonDown("Jump"))
        {
            jumpPressed = true;
        }
    }

    private void FixedUpdate()
    {
        // For keyboard input, GetAxisRaw returns -1, 0 or 1 with no smoothing.
        moveFactor = Input.GetAxisRaw("Horizontal");//设置人物按键方向
        Debug.Log(moveFactor);
        Move();
        if (jumpPressed && isGrounded)
        {
            // The default Force mode spreads this over one step, so with the default 0.02 s step
            // and a mass of 1 it adds 80 units per second upward.
            rigid2D.AddForce(Vector2.up * jumpForce);
            isGrounded = false;
            lastIsGrounded = isGrounded;
        }
        // The buffered press is always spent here, so a jump pressed in mid-air is dropped rather
        // than queued.
        jumpPressed = false;

        // The speed is chosen after Move has run, so holding Left Shift takes effect on the next
        // physics step.
        if (Input.GetKey(KeyCode.LeftShift))
        {
            speed = 2;
        }
        else
        {
            speed = 5;
        }
    }    
    private void Move()
    {
        //人物反转控制
        if (moveFactor > 0f)               
            spriteRenderer.flipX = false;             
        else if (moveFactor < 0f)
            spriteRenderer.flipX = true;           

        Vector2 moveVector = Vector2.right * moveFactor * speed;

        // Only x is replaced, and keeping the current y velocity leaves gravity and jumps intact.
        Vector2 updownVector = new Vector2(0, rigid2D.velocity.y);
        rigid2D.velocity = moveVector + updownVector;
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
            
        // A contact counts only when the other collider's nearest point is below the pivot, so
        // side hits are ignored. Landing on anything not tagged Ground sets isGrounded to false.
        if (collision.collider.ClosestPoint(this.transform.position).y < this.transform.position.y)
        {
            isGrounded = collision.gameObject.CompareTag("Ground");
        }
    }

}
