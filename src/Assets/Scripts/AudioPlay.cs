/*
 * Plays one clip on the assigned AudioSource, then destroys its own GameObject after the clip's
 * length, so each instance is single-use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioPlay : MonoBehaviour
{
   
    public AudioSource source;
    
    public void PlayAudio(AudioClip audioClip)
    {
        // Without a source nothing plays and the object is not destroyed.
        if (source == null)
        {
            return;
        }
        source.clip = audioClip;
        source.Play();
        StartCoroutine(AudioPlayFinished(audioClip.length));
    }

    IEnumerator AudioPlayFinished(float time)
    {
        yield return new WaitForSeconds(time);
        Destroy(gameObject);
    }
}
