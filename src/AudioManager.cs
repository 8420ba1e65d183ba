/*
 * Starts and stops the scene's AudioSources by clip name; Awake sets the static Instance, so the
 * most recently woken manager is the one reached.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    // The scene's sounds, found by their clip's name.
    public AudioSource[] sounds;

    void Awake()
    {
        Instance = this;
    }

    public void PlaySound(string name)
    {
        System.Array.Find(sounds, s => s.clip.name == name).Play();
    }

    public void StopSound(string name)
    {
        System.Array.Find(sounds, s => s.clip.name == name).Stop();
    }
}
