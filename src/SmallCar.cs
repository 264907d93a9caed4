/*
 * Drives a car back and forth while its traffic light is green, turning around after moveTime
 * seconds of movement; time spent at red does not count. Its tag reads Car while moving and
 * CarStop when held. A Sister child keeps her world place and facing on each turn.
 */
using UnityEngine;

public class SmallCar : MonoBehaviour
{
    public float speed = -2f;
    public float moveTime = 4f;
    public float timer;
    bool directionRight = true;
    public GameObject trafficLight;
    private bool isMove;

    void Start()
    {
        isMove = trafficLight.GetComponent<Traffic>().isgreen;
    }

    void Update()
    {
        isMove = trafficLight.GetComponent<Traffic>().isgreen;
    }

    private void FixedUpdate()
    {
        if (isMove)
        {
            gameObject.tag = "Car";
            if (directionRight)
            {
                transform.Translate(Vector2.right * speed * Time.deltaTime);
            }
            else
            {
                transform.Translate(Vector2.left * speed * Time.deltaTime);
            }
            // Inside FixedUpdate this is the fixed step; with speed -2 and moveTime 4, each leg
            // covers 8 units.
            timer += Time.deltaTime;
            if (timer >= moveTime)
            {
                transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, 0);
                if (transform.Find("Sister"))
                {
                    Transform sister = transform.Find("Sister");
                    sister.localScale = new Vector3(sister.localScale.x * -1, sister.localScale.y, 0);
                    sister.localPosition = new Vector3(sister.localPosition.x * -1, sister.localPosition.y, 0);
                }
                directionRight = !directionRight;
                timer = 0;
            }
        }
        else
        {
            gameObject.tag = "CarStop";
        }
    }

}
