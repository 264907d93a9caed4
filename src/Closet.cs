using UnityEngine;

/// <summary>
/// Shows the open-closet object only while something tagged Mask overlaps this trigger.
/// </summary>
public class Closet : MonoBehaviour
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
            
            ClosetOpen.SetActive(true);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Mask")
        {
            
            // Leaving the trigger closes the closet again, so the open state is never kept.
            ClosetOpen.SetActive(false);
        }
    }
}
