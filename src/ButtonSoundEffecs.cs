/*
 * Plays the "Button Press" and "Button Highlight" clips from UI button events, using the
 * SFXaudioManager on the SFX object found in Awake.
 */
using UnityEngine;

public class ButtonSoundEffecs : MonoBehaviour
{
    private SFXaudioManager sfxAudioManager;

    private void Awake()
    {
        sfxAudioManager = GameObject.Find("SFX").GetComponent<SFXaudioManager>();
    }

    public void Pressed()
    {
        sfxAudioManager.Play("Button Press");
    }

    public void Highlighted()
    {
        sfxAudioManager.Play("Button Highlight");
    }
}
