/*
 * Plays a clip loaded by name from Resources/sounds on this object's AudioSource, adding one if
 * none exists.
 */
using UnityEngine;

public class soundResources : MonoBehaviour
{
    AudioClip clip;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void play(string str)
    {
        clip = (AudioClip) Resources.Load("sounds/" + str, typeof(AudioClip));
        PlayAudioClip();
    }

    /// <summary>
    /// A missing clip only logs an error. Each call swaps the clip and restarts playback.
    /// </summary>
    public void PlayAudioClip()
    {
        if (clip == null)
        {
            Debug.LogError("1");
            return;
        }

        AudioSource s = gameObject.GetComponent<AudioSource>();
        if (s == null)
        {
            s = gameObject.AddComponent<AudioSource>();
        }

        s.clip = clip;
        s.Play();
    }
}
