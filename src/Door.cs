using UnityEngine;

/// <summary>
/// Shows the open door only while a Player-tagged collider is inside the trigger.
/// </summary>
public class Door : MonoBehaviour
{
    public GameObject DoorOpen;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


     private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            
            DoorOpen.SetActive(true);
        }

    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            
            // The door closes again as soon as the player leaves.
            DoorOpen.SetActive(false);
        }
    }


}
