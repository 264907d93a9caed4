/*
 * Makes the object hop on a timer. While grounded it counts up to jumptime, then applies an upward
 * impulse and clears the animator's isGrounded flag. Touching an object tagged Ground restores
 * both the field and the animator parameter.
 */
using UnityEngine;

public class FrogJump : MonoBehaviour
{
    private bool isGrounded = true;
    public float jumptime = 2.0f;
    public float force = 8;
    public float timer = 0f;
    public Animator anim;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The timer advances only while grounded, so the 2-second default wait starts over after
        // each landing instead of running during flight.
        if (isGrounded)
        {            
            timer += Time.deltaTime;
            if (timer >= jumptime)
            {
                timer = 0;
                // Impulse mode applies the whole force at once, changing velocity by 8 divided by
                // the rigidbody's mass.
                gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * force, ForceMode2D.Impulse);
                anim.SetBool("isGrounded", false);
                isGrounded = false;
            }

        }

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            isGrounded = true;
            anim.SetBool("isGrounded",true);
        }
    }



}
