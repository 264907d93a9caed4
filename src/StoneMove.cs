using UnityEngine;

/// <summary>
/// A stone that starts falling when the brother's mask or the sister touches it, then freezes once
/// settled.
/// </summary>
public class StoneMove : MonoBehaviour
{
    public bool startMove;
    public float time_beg,time_end;
    public AudioSource audioSource;
    // Start is called before the first frame update
    void Start()
    {
        startMove = false;
        // Reset on start so the 15-second check below is measured from the actual start of
        // movement.
        time_beg = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        time_end = Time.time;
        // For 15 seconds after starting it always keeps moving. After that it freezes once the x
        // plus y speed drops below 1.5.
        if (startMove && time_end - time_beg > 15f && Mathf.Abs(gameObject.GetComponent<Rigidbody2D>().velocity.x) + Mathf.Abs(gameObject.GetComponent<Rigidbody2D>().velocity.y) < 1.5)
        {
            // Making the body static locks the stone in place for good.
            gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            audioSource.Stop();//石头落稳停止声音
            // Only this script is removed, so the stone cannot be triggered again.
            Destroy(this);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Matched by exact object name, so renaming the mask object breaks the trigger.
        if(other.gameObject.name == "SpriteMaskBro" && !startMove)
        {
            StartMove();
        }
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.name == "Sister" && !startMove)
        {
            StartMove();
        }
    }
    private void StartMove()
    {
        startMove = true;
        gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        // The timer restarts at the moment movement begins.
        time_beg = Time.time;
        audioSource.Play();
    }
}
