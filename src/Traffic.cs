/*
 * Alternates a light between green for 10 s and red for 5 s, showing the matching lamp object; the
 * cars poll isgreen every frame.
 */
using UnityEngine;

public class Traffic : MonoBehaviour
{
    public bool isgreen = true;
    public GameObject red;
    public GameObject green;
    private float greenSwitchTime = 10f;
    private float redSwitchTime = 5f;
    private float switchTime = 10f;
    public float timer;
    void Start()
    {
        green.SetActive(true);
        red.SetActive(false);
    }

    void Update()
    {
        if(timer >= switchTime)
        {
            isgreen = !isgreen;
            green.SetActive(isgreen);
            red.SetActive(!isgreen);
            timer = 0;
            // The new phase picks its own length: starting green, the light turns red at 10 s and
            // back to green 5 s later.
            if (isgreen)
                switchTime = greenSwitchTime;
            else
                switchTime = redSwitchTime;
        }
        else
        {
            timer += Time.deltaTime;
        }
    }
}
