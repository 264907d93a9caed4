/*
 * Shows a dialog while the player is inside this trigger; on leaving, it hides the dialog and
 * deactivates itself, so it does not fire again unless reactivated.
 */
using UnityEngine;

public class EnterDialog : MonoBehaviour
{
    public GameObject enterDialog;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            enterDialog.SetActive(true);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            enterDialog.SetActive(false);
            gameObject.SetActive(false);
        }
    }
}
