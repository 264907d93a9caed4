/*
 * Moves an object sideways at a constant speed with no traffic light. It reverses and mirrors on
 * CarSwitch triggers, or on the player when this object is tagged Car.
 */
using UnityEngine;

public class Motor : MonoBehaviour
{
    public float speed = -2f;
    public float moveTime = 4f;
    bool directionRight = true;

    void Start()
    {
    }

    void Update()
    {
    }

    private void FixedUpdate()
    {
        if (directionRight)
        {
            // The default speed of -2 makes this "right" branch move left.
            transform.Translate(Vector2.right * speed * Time.deltaTime);
        }
        else
        {
            transform.Translate(Vector2.left * speed * Time.deltaTime);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "CarSwitch" || (other.gameObject.tag == "Player" && gameObject.tag == "Car"))
        {
            transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, 0);
            directionRight = !directionRight;
        }
    }
}
