/*
 * Makes an object fall once the player touches it. While an object tagged Player stays inside its
 * trigger, it plays a sound and switches its rigidbody to simulated physics with gravity doubled.
 * When it hits an object tagged Ground, it untags itself and disables the collider assigned in the
 * Inspector.
 */
using UnityEngine;

public class Frame : MonoBehaviour
{
    private Rigidbody2D _rigidbody2D;
    public Collider2D _collider2D;
    private bool _isGroundedHit = false;
    
    public AudioSource sound;
    // Start is called before the first frame update
    void Start()
    {
        sound = GetComponent<AudioSource>();
        _rigidbody2D = GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// This runs on every physics step that the player stays inside, so Play restarts the sound on
    /// each of those steps.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            sound.Play();
            _rigidbody2D.isKinematic = false;  //物理引擎模式
            _rigidbody2D.gravityScale = 2;     //重力调
        }

    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            _isGroundedHit = true;
            // _isGroundedHit is only ever written here.
            gameObject.tag = "Untagged";
            _collider2D.enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
