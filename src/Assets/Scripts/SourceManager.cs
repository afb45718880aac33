/*
 * Persistent audio hub. It switches background music when the active scene becomes "main" or
 * "game". Sound effects are played by spawning an audioPrefab child whose AudioPlay removes itself
 * after the clip; AudioInfo pairs a lookup name with a clip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class AudioInfo
{
    public string Name;
    public AudioClip Clip;
}

public class SourceManager : MonoBehaviour
{
    public static SourceManager Instance;
    public AudioSource musicSource;
    public AudioClip mainMusicClip;
    public AudioClip gameMusicClip;
    public GameObject audioPrefab;
    public List<AudioInfo> audioInfos = new List<AudioInfo>();

    void Awake()
    {
        // Each new instance takes over Instance and is kept across scene loads.
        Instance = this;
        DontDestroyOnLoad(gameObject);
        //监听切换场景事件
        SceneManager.activeSceneChanged += OnSceneChanged;
    }

    /// <summary>
    /// Registered in Awake, so it fires for every later scene switch.
    /// </summary>
    private void OnSceneChanged(Scene curScene, Scene nextScene)
    {
        Debug.Log("OnSceneChanged===="+ nextScene.name);
        AudioClip curClip = null;
        // For any other scene name the clip passed on is null.
        if (nextScene.name.Equals("main"))
        {
            curClip = mainMusicClip;
        }
        else if (nextScene.name.Equals("game"))
        {
            curClip = gameMusicClip;
        }
        PlayMusic(curClip);
    }
    private void PlayMusic(AudioClip musicClip)
    {
        if (musicSource != null)
        {
            musicSource.clip = musicClip;
            musicSource.Play();
        }
    }
    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="AudioName"></param>
    public void PlayAudio(string AudioName)
    {
        GameObject go = Instantiate(audioPrefab);
        // Parented under this persistent object, so an effect started just before a scene load
        // keeps playing.
        go.transform.SetParent(transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        AudioPlay audioPlay = go.GetComponent<AudioPlay>();
        // List.Find returns the first entry whose Name matches exactly.
        AudioClip clip = audioInfos.Find(t => t.Name == AudioName).Clip;
        audioPlay.PlayAudio(clip);
    }
    // Update is called once per frame
    void Update()
    {
        // Every left click anywhere plays "Button1", on top of any sound a button handler plays.
        if (Input.GetMouseButtonDown(0))
        {
            Instance.PlayAudio("Button1");
        }
    }
}
