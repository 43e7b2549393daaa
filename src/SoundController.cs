/*
 * Sets a static Instance in Awake and starts looping background music on a new object. It plays
 * effects on throwaway objects, and a PlayerPrefs value of 0 for "Music" or "Sound" mutes each
 * one.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public static SoundController Instance;
    public AudioClip[] SoundClips;
    public AudioClip BackgroundMusic;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        AudioSource AS = new GameObject().AddComponent<AudioSource>();
        AS.gameObject.name = "BackgroundMusic";
        AS.volume = ConstVariables.BackgroundMusicVolume;
        AS.clip = BackgroundMusic;
        AS.loop = true;
        AS.Play();
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            // Music still plays at volume 0, so raising the volume resumes it without restarting.
            AS.volume = 0f;
        }
    }

    public void PlaySound(int id)
    {
        if (PlayerPrefs.GetInt("Sound") == 0) return;
        // id indexes SoundClips, so it must be within the array's length.
        StartCoroutine(SoundObject(SoundClips[id]));
    }

    private System.Collections.IEnumerator SoundObject(AudioClip AC)
    {
        AudioSource AS = new GameObject().AddComponent<AudioSource>();
        AS.volume = 0.5f;
        AS.PlayOneShot(AC);
        // Each effect object lives 5 seconds, so longer clips are cut off.
        yield return new WaitForSeconds(5f);
        Destroy(AS.gameObject);
    }
}
