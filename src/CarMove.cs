/*
 * Drives a car sideways while its traffic light is green and holds it at red, retagging it Car or
 * CarStop so the trigger check can tell whether it is moving. It reverses on CarSwitch triggers,
 * or on the player only while moving, mirroring its sprite; a Sister child gets her x scale and
 * position negated back, so she keeps her world place and facing.
 */
using UnityEngine;

public class CarMove : MonoBehaviour
{
    public GameObject trafficLight;
    public float speed = -2f;
    public float moveTime = 4f;
    bool directionRight = true;
    public bool isMove = true;

    void Start()
    {
        isMove = trafficLight.GetComponent<Traffic>().isgreen;
    }

    void Update()
    {
        // Polled every frame, so the car stops or starts from the next physics step after the
        // light changes.
        isMove = trafficLight.GetComponent<Traffic>().isgreen;
    }

    private void FixedUpdate()
    {
        if (isMove)
        {
            gameObject.tag = "Car";
            if (directionRight)
            {
                // With the default speed of -2, this "right" branch moves left at 2 units per
                // second.
                transform.Translate(Vector2.right * speed * Time.deltaTime);
            }
            else
            {
                transform.Translate(Vector2.left * speed * Time.deltaTime);
            }
        }
        else
        {
            gameObject.tag = "CarStop";
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "CarSwitch" || (other.gameObject.tag == "Player" && gameObject.tag == "Car"))
        {
            transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, 0);
            if (transform.Find("Sister"))
            {
                Transform sister = transform.Find("Sister");
                sister.localScale = new Vector3(sister.localScale.x * -1, sister.localScale.y, 0);
                sister.localPosition = new Vector3(sister.localPosition.x * -1, sister.localPosition.y, 0);
            }

            directionRight = !directionRight;
        }
    }
}
