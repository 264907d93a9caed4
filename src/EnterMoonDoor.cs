/*
 * Reveals children 1 to 5 of this object, one each second; child 0 is left as it is, so at least
 * six children are needed.
 */
using UnityEngine;

public class EnterMoonDoor : MonoBehaviour
{
    private float switchTime = 1f;
    private float timer;
    private int pictureNum = 5;
    private int count;
    void Start()
    {
    }

    void Update()
    {
        if(count < pictureNum && timer >= switchTime)
        {
            count++;
            gameObject.transform.GetChild(count).gameObject.SetActive(true);
            timer = 0;
        }
        else
        {
            timer += Time.deltaTime;
        }
    }
}
