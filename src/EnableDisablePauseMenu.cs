using UnityEngine;

public class EnableDisablePauseMenu : MonoBehaviour
{
    //For On and OFF Pause Panel
    public GameObject pausePanel;

    //For toggleing off scripts while pausing to save resources
    public GameObject player;
    public GameObject runningEnemy;
    public GameObject pistolEnemy;
    public GameObject machineGunEnemy;
    public GameObject[] bullets;


    void Start()
    {
    }

    /// <summary>
    /// Pause triggers only when the panel is hidden, so holding Escape does not re-run it.
    /// Unpausing is done by PauseMenu.Resume.
    /// </summary>
    void FixedUpdate()
    {
        if (Input.GetKey(KeyCode.Escape) && !pausePanel.activeInHierarchy)
        {
            // A timeScale of 0 freezes deltaTime-driven timers and physics. Update still runs.
            Time.timeScale = 0;

            //Setting pause panel to on
            pausePanel.SetActive(true);
        }
    }
}
