/*
 * Patrols horizontally, moving on each physics step and, every moveTime seconds, reversing
 * direction and mirroring the sprite by flipping the sign of localScale.x.
 */
using UnityEngine;

public class Mouse : MonoBehaviour
{
    public float speed = -2;

    public float moveTime = 4f;

    private bool directionRight = true;

    public LayerMask layer;

    public Transform headPoint;

    public GameObject headCheck;

    private float timer;

    private bool _collided = false;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void FixedUpdate()
    {
        if (directionRight)
        {
            // Default speed is negative, so while directionRight is true the object moves left at
            // 2 units per second, and it moves right after each flip.
            transform.Translate(Vector2.right * speed * Time.deltaTime);

        }
        else
        {
            transform.Translate(Vector2.left * speed * Time.deltaTime);
        }
        timer += Time.deltaTime;
        // The timer accumulates fixed-step time, so with the defaults each leg covers about 8
        // units.
        if (timer >= moveTime)
        {
            transform.localScale = new Vector3(transform.localScale.x * -1f,transform.localScale.y,0);
            directionRight = !directionRight;
            timer = 0;
        }
    }
}
