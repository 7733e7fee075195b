using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Pause_Menu : MonoBehaviour
{

    /// <summary>
    /// Static, so it is shared by every instance and survives scene loads. Resume and Menu set it
    /// back to false.
    /// </summary>
    public static bool GameIsPaused = false;

    public GameObject PauseMenuUI;

    // Update is called once per frame
    void Update()
    {
        /*
        * Very basic pause menu. 
        * See if there is an escape key hit and the game normally playing, 
        * thus call the pause function, otherwise resume.
        */
        if(Input.GetKeyDown(KeyCode.Escape))
        {

            if (GameIsPaused)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
    }



    public void Resume()
    {
        //Setting the pause menu to inactive. Return to normal game play
        //and time.
        PauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;

    }

    void Pause()
    {   
        //Activating pause menu and setting game to paused. Time below to 
        //not continuing the game.
        PauseMenuUI.SetActive(true);
        // With timeScale 0, deltaTime and WaitForSeconds stop, but Update still runs, so Escape
        // can still resume.
        Time.timeScale = 0f;
        GameIsPaused = true;
    }

    public void Menu()
    {   
        //Returns one to main menu. Also undoes the pause menu and time tick so when
        //the game is played again it will not effect that playthrough.
        Time.timeScale = 1f;
        GameIsPaused = false;
        // The load completes on a later frame, so the next line still reaches this scene's menu.
        SceneManager.LoadScene("Main Menu");
        PauseMenuUI.SetActive(false);
    }

}
