using UnityEngine;
using UnityEngine.SceneManagement;
    /* This script contained functions that were specific between each
    * of the card selection buttons to its corresponding script of the 
    * card and its value (which stat it affected). Attached to player in scene
    * to scene, this script itself made at the onset of the quarter was quite simple.
    */

    public class MenuUI : MonoBehaviour
    {
        //Player Object declared to access methods in PlayerController script.
        private GameObject Player;

        void Start()
        {
            //Finding the player object for instantiation of required variables.
            Player = GameObject.FindWithTag("Player");
        }




        /* 
        * The methods are simple. A version of a transition between 
        * scenes and card choices (in each scene) allow for
        * data to be saved between scenes period. It made battles
        * much easier. Not much to explain in this script. 
        * */

        //Simple open and close next to its corresponding overworld.
        public void Play()
        {
            // GameManager spawns the player when this scene starts.
            SceneManager.LoadScene("Level 1 Home");
        }

        //Quit methods and return/main menu all relatively standard.
        public void Quit()
        {
            Application.Quit();
        }

        public void Menu()
        {
            // timeScale carries across scene loads, so it is reset here after a pause or a battle
            // trigger set it to 0.
            Time.timeScale = 1f;
            SceneManager.LoadScene("Main Menu");
        }

        public void close()
        {
            // Destroys the object holding this script, which closes the popup.
            Destroy(gameObject);
        }


        /* "Continue To Battle" methods 
        * From the overworld scenes.
        * Simple, load next battle scene.
        */

        public void ContinueToBattleP()
        {
            // Scene names must match the build's scene names exactly.
            SceneManager.LoadScene("The Portfolio");
        }

        public void ContinueToBattleW()
        {
            SceneManager.LoadScene("What Lies Ahead");
        }

        public void ContinueToBattleT()
        {
            SceneManager.LoadScene("The Long Road");
        }

        public void ContinueToBattleY()
        {
            SceneManager.LoadScene("You");
        }

        // this one was used to undo a UI popup. I used For the pause menu.
        public void Return()
        {
            //If the game was frozen (pause menu) it would unfreeze the game resume function.
            Time.timeScale = 1f;
            // Undoes the freeze set by Pause or by the battle trigger before closing.
            Destroy(gameObject);
        }

        /* All methods below are used in battle/card menus.
          * Each of these correspond to a text box within their own UI canvas. This was to not overload
          * any scene with unnecessary or confusing UI design. 
          * The below methods are straightforward. 
          * Each of the cards/choices passes its choice on to the player's counter for that card.
         */

        //Battle 1
        public void CollectPlanAhead()
        {
            // Each card adds one to its counter on the persistent player, then the popup is
            // destroyed, so one press counts once.
            Player.GetComponent<PlayerController>().Plan_Ahead();

            Destroy(gameObject);

        }

        public void CollectProdWeek()
        {
            Player.GetComponent<PlayerController>().Productive_week();
            Destroy(gameObject);
        }

        public void CollectReAssurance()
        {
            Player.GetComponent<PlayerController>().Re_assurance();
            Destroy(gameObject);
        }

        public void CollectWorkFrenzy()
        {
            Player.GetComponent<PlayerController>().Work_frenzy();
            Destroy(gameObject);
        }


        //Battle 2

        public void CollectSupportNetwork()
        {
            Player.GetComponent<PlayerController>().Support_network();
            Destroy(gameObject);
        }

        public void Reject()
        {
            // Closes the popup without changing any counter.
            Destroy(gameObject);
        }
        

    }
