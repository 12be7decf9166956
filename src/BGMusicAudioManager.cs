/*
 * Keeps one music player alive across scene loads and lets any script start, stop or silence
 * tracks by name through the static instance. Awake builds one AudioSource per configured Sound,
 * so Play, Stop and Mute only work after it has run.
 */
using System;
using UnityEngine;

public class BGMusicAudioManager : MonoBehaviour
{
    public Sound[] sounds;
    public bool muteCheck;//to check if mute is active

    //creating a unique instance so we can call audio functions from anywhere 
    public static BGMusicAudioManager instance;

    void Awake()
    {
        // True means audible: Mute stores the inverse of its argument here.
        muteCheck=true;
        if (instance == null)
            instance = this;
        else
        {
            // A later copy, such as one placed in a reloaded scene, removes itself before building
            // sources, so the first instance keeps playing.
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
        // Names must match exactly; the first match wins, and an unknown name does nothing.
        Sound s = Array.Find(sounds,sound =>sound.Name == name);
        if (s is null)
            return;
        s.audioSource.Play();
    }

    public void Stop(string name)
    {
        Sound s = Array.Find(sounds,sound =>sound.Name == name);
        if (s is null)
            return;
        s.audioSource.Stop();
    }

    public void Mute(bool mute)
    {
        muteCheck= !mute;
        if(mute)
        {
            foreach (Sound sound in sounds)
            {
                // Only the source is zeroed, so sound.volume keeps the configured level that
                // unmuting restores.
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
