using UnityEngine;

/// <summary>
/// Moves up and down, reversing every moveTime seconds.
/// </summary>
public class SpiderMove : MonoBehaviour
{
    /// <summary>
    /// A negative speed means the first leg goes down. At the defaults each leg is 4 units.
    /// </summary>
    public float speed = -2;

    public float moveTime = 2f;

    private bool directionRight = true;

    private float timer;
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
            transform.Translate(Vector2.up * speed * Time.deltaTime);

        }
        else
        {
            transform.Translate(Vector2.down * speed * Time.deltaTime);
        }
        timer += Time.deltaTime;
        if (timer >= moveTime)
        {
            directionRight = !directionRight;
            timer = 0;
        }
    }
}
