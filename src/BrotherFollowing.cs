/*
 * Keeps the brother facing and trailing the object named Sister: each frame he is mirrored when
 * she is on the side he faces away from, and he is dragged toward her while farther than
 * threshold.
 */
using UnityEngine;

public class BrotherFollowing : MonoBehaviour
{
    public bool m_FacingRight;
    GameObject sister;
    public float threshold;
    private void Start()
    {
        threshold = 1.5f;
        sister = GameObject.Find("Sister");
        m_FacingRight = sister.GetComponent<CC2D>().m_FacingRight;
    }

    void Update()
    {
        if (transform.position.x > sister.transform.position.x && m_FacingRight)
        {
            m_FacingRight = false;
            transform.localScale = Vector3.Scale(transform.localScale, new Vector3(-1, 1, 1));
        }
        if (transform.position.x < sister.transform.position.x && !m_FacingRight)
        {
            m_FacingRight = true;
            transform.localScale = Vector3.Scale(transform.localScale, new Vector3(-1, 1, 1));
        }

        // Closes 5% of the gap per frame while beyond 1.5 units (Start sets that value). For
        // example, 4 units away he moves 0.2 units.
        if (Vector2.Distance(transform.position, sister.transform.position) > threshold)
        {
            transform.position = Vector2.Lerp(transform.position, sister.transform.position, 0.05f);
        }
    }
}
