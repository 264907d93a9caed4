using UnityEngine;

/// <summary>
/// Rocks back and forth at 15 degrees per second.
/// </summary>
public class Swing : MonoBehaviour
{
    public float moveTime = 6f;

    private bool directionRight = true;

    /// <summary>
    /// The timer starts at 3 of 6 seconds, so the first swing lasts 3 seconds, about 45 degrees,
    /// and later swings about 90 degrees. This centres the arc.
    /// </summary>
    private float timer = 3f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (directionRight)
        {
            transform.Rotate(Vector3.forward * -15 * Time.deltaTime);

        }
        else
        {
            transform.Rotate(Vector3.forward * 15 * Time.deltaTime);
        }
        timer += Time.deltaTime;
        if (timer >= moveTime)
        {
            
            directionRight = !directionRight;
            timer = 0;
        }
    }
}
