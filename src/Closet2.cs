using UnityEngine;
/// <summary>
/// Same behaviour as Closet: the open object is shown only while a Mask-tagged collider overlaps.
/// </summary>
public class Closet2 : MonoBehaviour
{
    private bool isClosed = true;
    public GameObject ClosetOpen;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {   
        if (collision.tag == "Mask")
        {
            Debug.Log("开了遮罩碰撞");
            ClosetOpen.SetActive(true);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Mask")
        {
            
            // Leaving the trigger hides the open state again.
            ClosetOpen.SetActive(false);
        }
    }
}
