/*
 * Inspector settings for one named clip, which the audio managers copy into the AudioSource they
 * create and keep in audioSource.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;


[Serializable]
public class Sound
{
    public string Name;

    public AudioClip clip;

    [Range(0f,256f)]
    public int priority;

    [Range(0f,1f)]
    public float volume;

    [Range(0f,1f)]
    public float pitch;

    [Range(0f,1f)]
    public float spatialBlend;

    public bool loop;

    [HideInInspector]
    public AudioSource audioSource;



}
