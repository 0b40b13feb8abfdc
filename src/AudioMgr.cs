/*
 * Plays the music and the sounds on sources kept across scenes; a sound takes a source that has
 * finished, or a new one.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioMgr : SingletonBase<AudioMgr>
{
    public float bkValue = 1;
    public float soundValue = 1;

    /// <summary>
    /// Made along with the singleton on its first GetInstance; it holds the music source and every
    /// sound source.
    /// </summary>
    GameObject audioObj = new GameObject("AudioMgr");
    AudioSource bkMusic;
    List<AudioSource> soundList = new List<AudioSource>();

    public AudioMgr()
    {
        Object.DontDestroyOnLoad(audioObj);
        // The music source is kept out of soundList, so PlaySound never takes it.
        bkMusic = audioObj.AddComponent<AudioSource>();
    }

    public void PlayBKMusic(string name)
    {
        bkMusic.clip = Resources.Load<AudioClip>("Music/BK/" + name);
        bkMusic.loop = true;
        bkMusic.volume = bkValue;
        bkMusic.Play();
    }

    public void PlaySound(string name, bool isLoop)
    {
        // Reuses the first source that is not playing. A looping sound stays playing, so it keeps
        // its source and the next sound gets a new one.
        AudioSource source = soundList.Find(s => !s.isPlaying);
        if (source == null)
        {
            source = audioObj.AddComponent<AudioSource>();
            soundList.Add(source);
        }
        source.clip = Resources.Load<AudioClip>("Music/Sound/" + name);
        source.loop = isLoop;
        source.volume = soundValue;
        source.Play();
    }

    public void ChangeBKValue(float v)
    {
        bkValue = v;
        // The change reaches the music now playing at once.
        bkMusic.volume = v;
    }

    public void ChangeSoundValue(float v)
    {
        soundValue = v;
        // Sources now playing get the new volume as well as idle ones.
        foreach (AudioSource source in soundList)
            source.volume = v;
    }
}
