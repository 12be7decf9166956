/*
 * Starts each game scene at normal time scale and swaps the menu track for the in-game track on
 * the persistent music manager.
 */
using UnityEngine;


public class InGameBGMusic : MonoBehaviour
{
    BGMusicAudioManager bGMusicAudioManager;

    private void Awake()
    {
        Time.timeScale = 1;
        bGMusicAudioManager = GameObject.Find("Music").GetComponent<BGMusicAudioManager>();
    }

    void Start()
    {
        //play in game background music
        bGMusicAudioManager.Stop("Main Menu");
        bGMusicAudioManager.Play("In Game");
    }

    
}
