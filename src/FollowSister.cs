/*
 * Runs a one-time catch-up. Start hides the SpriteMaskBro mask by scaling it to zero. Each frame
 * it then pulls the brother toward the sister until they are within threshold, hands him over to
 * BrotherFollowing and removes itself.
 */
using UnityEngine;

public class FollowSister : MonoBehaviour
{
    GameObject brother;
    GameObject MaskBro;
    GameObject sister;
    public float bro;
    public float sis;
    public float threshold;
    public float speed;
    Vector2 pre;
    float maskScale;
    private void Start()    
    {
        threshold = 1.5f;
        speed = 0.5f;
        brother = GameObject.Find("Brother");
        sister = GameObject.Find("Sister");
        MaskBro = GameObject.Find("SpriteMaskBro");
        maskScale = MaskBro.GetComponent<Transform>().localScale.x;
        MaskBro.GetComponent<Transform>().localScale = new Vector3(0, 0, 1);
    }

    void Update()
    {
        if (Vector2.Distance(brother.transform.position, sister.transform.position) > threshold)
        {
            // Closes 8% of the gap per frame. For example, 10 units becomes 9.2 after one frame.
            brother.transform.position = Vector2.Lerp(brother.transform.position, sister.transform.position, 0.08f);
        }
        else
        {
            brother.transform.GetComponent<SpriteRenderer>().flipX = sister.transform.GetComponent<SpriteRenderer>().flipX;
            brother.GetComponent<SpriteRenderer>().enabled = true;
            MaskBro.GetComponent<Transform>().localScale = new Vector3(maskScale, maskScale, 1);
            brother.AddComponent<BrotherFollowing>();
            Destroy(this);
        }
    }
}
