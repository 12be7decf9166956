/*
 * Starts the "Main Menu" track on the Music object's BGMusicAudioManager and offers buttons that
 * load the Main scene or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class mainMenu : MonoBehaviour
{
    private BGMusicAudioManager bGMusicAudioManager;

    private void Awake()
    {
        // The manager is looked up in Awake so it is already set when Start plays the track.
        bGMusicAudioManager = GameObject.Find("Music").GetComponent<BGMusicAudioManager>();
    }

    private void Start()
    {
        bGMusicAudioManager.Play("Main Menu");
    }

    public void PlayGame()
    {
        SceneManager.LoadScene("Main");
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
