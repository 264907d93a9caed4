/*
 * Shuttles an object between two station objects, starting toward Station01. Each Station trigger
 * mirrors it, keeps any Sister rider's world place and facing, and swaps the destination.
 */
using UnityEngine;

public class FlyCar : MonoBehaviour
{
    public GameObject Station01;
    public GameObject Station02;
    public GameObject Destination;
    public float speed;

    void Start()
    {
        // Start overwrites the inspector values for speed and destination.
        speed = 0.05f;
        Destination = Station01;
    }


    void Update()
    {
        // Moves at most 0.05 local units per rendered frame, so travel speed follows the frame
        // rate; the target is taken in local space too.
        gameObject.transform.localPosition = Vector2.MoveTowards(gameObject.transform.localPosition, Destination.transform.localPosition, speed);
    }

    private void Flip()
    {
        transform.localScale = Vector3.Scale(transform.localScale, new Vector3(-1, 1, 1));
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Station")
        {
            Flip();
            if (transform.Find("Sister"))
            {
                Transform sister = transform.Find("Sister");
                sister.localScale = new Vector3(sister.localScale.x * -1, sister.localScale.y, 0);
                sister.localPosition = new Vector3(sister.localPosition.x * -1, sister.localPosition.y, 0);
            }
            if (Destination == Station01)
                Destination = Station02;
            else
                Destination = Station01;
        }
    }

}
