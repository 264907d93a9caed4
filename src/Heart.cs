using UnityEngine;

/// <summary>
/// A pickup that restores glow once when the player touches it.
/// </summary>
public class Heart : MonoBehaviour
{
    private SpriteRenderer _spriteRenderer;
    private CircleCollider2D _circleCollider2D;
    // Start is called before the first frame update
    void Start()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
        _circleCollider2D = GetComponent<CircleCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // The sprite is hidden right away. The object itself is removed at the end of the
            // frame.
            _spriteRenderer.enabled = false; 
            GameController.Instance.totalHeart++;
            // The count and the glow are raised together. The glow is what affects gameplay.
            GameController.Instance.UpdateTotalHeart();
            Destroy(gameObject);
        }
    }
}
