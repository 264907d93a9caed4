/*
 * Points the virtual camera CM vcam1 at this object for switchTime seconds and plays its audio
 * after 2 s. Then it hides this object and makes the camera follow sister. Disabling stops Update,
 * so the switch happens once.
 */
using Cinemachine;
using UnityEngine;

public class SwitchCamera : MonoBehaviour
{
    CinemachineVirtualCamera currentVcam;
    public float switchTime = 4.2f;
    public float timer;
    public GameObject sister;
    public AudioSource _audio;


    void Start()
    {
        _audio = gameObject.GetComponent<AudioSource>();
        Invoke("playAudio", 2f);
        currentVcam = GameObject.Find("CM vcam1").GetComponent<CinemachineVirtualCamera>();
        currentVcam.Follow = gameObject.transform;
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer > switchTime)
        {
            gameObject.SetActive(false);
            currentVcam.Follow = sister.transform;
        }
    }
    void playAudio()
    {
        _audio.Play();
    }


}
