/*
 * Plays clips from an AudioSource. It can repeat the first clip every playGap seconds from the
 * start and, when soundDistance is set, fades the volume with distance to the object named Sister.
 */
using UnityEngine;

public class SoundEffect : MonoBehaviour
{
    public float soundDistance;
    public GameObject player;
    public float playGap;
    public AudioClip[] sounds;
    AudioSource sound;

    void Start()
    {
        player = GameObject.Find("Sister");
        sound = GetComponent<AudioSource>();
        if (playGap != 0)
        {
            InvokeRepeating("playonce", 0, playGap);
        }
    }


    void Update()
    {
        if (soundDistance != 0)
        {
            distantToVolume();
        }
    }

    // InvokeRepeating calls only methods without parameters: the repeat plays the first clip.
    void playonce()
    {
        playonce(0);
    }

    public void playonce(int num)
    {
        sound.clip = sounds[num];
        sound.Play();
    }

    void distantToVolume()
    {
        Vector3 playerPosition = player.transform.position;
        Vector3 myPosition = transform.position;
        // Linear falloff: soundDistance 10 and distance 5 give volume 0.5; distance 9.5 gives
        // 0.05, which drops to 0, as does anything past 10.
        float distance = Vector3.Distance(playerPosition, myPosition) / soundDistance;
        distance = 1 - distance;
        if (distance < 0.1)
        {
            distance = 0;
        }
        sound.volume = distance;
    }
}
