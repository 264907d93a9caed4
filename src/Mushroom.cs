/*
 * Bounces a player that lands on the mushroom upward with an impulse, then plays the mushroom's
 * jump animation and a second animator's move animation.
 */
using UnityEngine;

public class Mushroom : MonoBehaviour
{
    public float jumpForce = 15f;
    private Animator anim;

    public Transform headPoint;
    public Transform GirlY;
    public Animator anim2;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Bounces only when GirlY is level with or above headPoint, so lower contacts do
            // nothing.
            if (GirlY.position.y - headPoint.position.y >= 0)
            {
                // An impulse changes velocity by jumpForce divided by mass: a mass of 1 gains 15
                // units per second upward.
                other.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, jumpForce), ForceMode2D.Impulse);
                anim.speed = 0.7f;
                anim.Play("mushjump");
                anim2.Play("MushMove");
            }
        }
    }
}
