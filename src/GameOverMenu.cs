/*
 * At Start, reads the kill count from the TotalKills text and copies it to the game-over text,
 * then offers restart, main menu and quit buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverMenu : MonoBehaviour
{
    int totalNoOFKills;
    public Text TotalKills;
    public Text TotalKillsAssignGameOver;

    //GameOver Screen
    void Start()
    {
        // Convert.ToInt32 throws a FormatException unless the text holds a whole number.
        totalNoOFKills = System.Convert.ToInt32(TotalKills.text);

        TotalKillsAssignGameOver.text = totalNoOFKills.ToString();

    }

    public void Restart()
    {
        SceneManager.LoadScene("Main");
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
