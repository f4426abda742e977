using UnityEngine;

/// <summary>
/// Plays the game's sound effects by clip name through the AudioSource on the same object;
/// "stop" stops whatever is playing.
/// </summary>
public class audiomanager : MonoBehaviour
{
    public AudioClip[] clips;
    static audiomanager instance;
    AudioSource source;

    void Awake()
    {
        instance = this;
        source = GetComponent<AudioSource>();
    }

    public static void player(string clipName)
    {
        if (clipName == "stop")
        {
            instance.source.Stop();
            return;
        }
        foreach (AudioClip clip in instance.clips)
        {
            if (clip.name == clipName)
            {
                instance.source.clip = clip;
                instance.source.Play();
            }
        }
    }
}
