/*
 * Activates the moon door object when a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class EndMoon : MonoBehaviour
{
    public GameObject moonDoor;
    void Start()
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            moonDoor.SetActive(true);
        }
    }
}
