/*
 * Pause panel buttons: Resume sets timeScale back to 1 and hides the PausePanel object found by
 * name; the other two load MainMenu or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public GameObject player;
    public GameObject runningEnemy;
    public GameObject pistolEnemy;
    public GameObject machineGunEnemy;
    public GameObject[] bullets;

    public void Resume()
    {
        Time.timeScale = 1;

        // GameObject.Find only finds active objects, so this works only while the panel is
        // showing.
        GameObject.Find("PausePanel").SetActive(false);
    }

    public void MainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void Quit()
    {
        Application.Quit();
    }
}
