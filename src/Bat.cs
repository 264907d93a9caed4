/*
 * Moves the object back and forth horizontally on each physics step, reversing direction and
 * mirroring its sprite every moveTime seconds.
 */
using UnityEngine;

public class Bat : MonoBehaviour
{
    public float speed = -2;

    public float moveTime = 4f;

    private bool directionRight = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private float timer;

    
    private void FixedUpdate()
    {
        if (directionRight)
        {
            // The default speed of -2 negates the right-pointing vector, so while directionRight
            // is true the object actually travels left at 2 units per second.
            transform.Translate(Vector2.right * speed * Time.deltaTime);

        }
        else
        {
            transform.Translate(Vector2.left * speed * Time.deltaTime);
        }
        timer += Time.deltaTime;
        // At the default of 4 seconds, the sign of localScale.x flips to mirror the sprite, and
        // the timer restarts at zero so every leg lasts equally long.
        if (timer >= moveTime)
        {
            transform.localScale = new Vector3(transform.localScale.x * -1f, transform.localScale.y, 0);
            directionRight = !directionRight;
            timer = 0;
        }
    }
}
