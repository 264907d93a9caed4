/*
 * Keeps the platform still until an object tagged Player enters its trigger. From then on it
 * shuttles left and right, changing direction every moveTime seconds without flipping its scale.
 */
using UnityEngine;

public class Platfrom : MonoBehaviour
{
    public float moveTime = 2.5f;
    private bool directionRight = true;

    private float timer;

    public float speed = 2f;

    private bool isMove = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag=="Player")
        {
            // isMove is never cleared, so the platform keeps moving after the player leaves.
            isMove = true ;
        }
    }

    private void FixedUpdate()
    {
        if (isMove)
        {
            if (directionRight)
            {
                transform.Translate(Vector3.right * speed * Time.deltaTime);
            }
            else
            {
                transform.Translate(Vector3.left * speed * Time.deltaTime);
            }
            timer += Time.deltaTime;
            // With speed 2 and a moveTime of 2.5, each leg is about 5 units, and the first leg
            // runs to the right of the starting point.
            if (timer >= moveTime)
            {
                directionRight = !directionRight;
                timer = 0;
            }
        }

    }
}
