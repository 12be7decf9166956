/*
 * Plays sound effects by name from a single object that survives scene loads. The first instance
 * builds one AudioSource per Sound from its settings, and later copies destroy themselves. Play
 * ignores unknown names. Mute zeroes every source or restores each one's configured volume, and it
 * records no mute state.
 */
using System;
using UnityEngine;

public class SFXaudioManager : MonoBehaviour
{
    public Sound[] sounds;

    //creating a unique instance so we can call audio functions from anywhere 
    public static SFXaudioManager instance;

    void Awake()
    {
        if (instance == null)
            instance = this;
        else
        {
            Destroy(gameObject);
            return; 
        }

        DontDestroyOnLoad(gameObject);
        foreach (Sound sound in sounds)
        {
            sound.audioSource = gameObject.AddComponent<AudioSource>();
            sound.audioSource.clip = sound.clip;
            sound.audioSource.volume = sound.volume;
            sound.audioSource.pitch = sound.pitch;
            sound.audioSource.loop = sound.loop;
            sound.audioSource.spatialBlend = sound.spatialBlend;
            sound.audioSource.priority=sound.priority;
        }

    } 

    public void Play (string name)
    {
        Sound s = Array.Find(sounds,sound =>sound.Name == name);
        if (s is null)
            return;
        s.audioSource.Play();
    }


    public void Mute(bool mute)
    {
        // Sound.volume is never changed, so unmuting always returns to the inspector levels.
        if(mute)
        {
            foreach (Sound sound in sounds)
            {
                sound.audioSource.volume = 0;
            }
        }
        else
        {
            foreach (Sound sound in sounds)
            {
                sound.audioSource.volume = sound.volume;
            }
        }
    }

}
