using UnityEngine;
using UnityEngine.SceneManagement;

public class TransitionToCardBattle : MonoBehaviour
{   

    //get reference of UI canvases to instantiate.
    public GameObject UIPortfolio;
    public GameObject UILiesAhead;

    public GameObject UILongRoad;

    //Utilized the inbuilt Collider 2D to activate the cards.
    private void OnTriggerEnter2D(Collider2D collision)
        {
            //compare game object tag except that it is corresponding to UI used.
            if(collision.gameObject.CompareTag("Player"))
            {
                //The next three stipulations are just for what scene they are in!
                if (SceneManager.GetActiveScene().name == "Level 1 Home")
                {
                    // Freezing time halts the player's movement and coroutines while the cards are
                    // shown. MenuUI's Return and Menu restore it.
                    Time.timeScale = 0f;
                    Instantiate(UIPortfolio, new Vector3(0, 0, 0), Quaternion.identity);
                }

                if (SceneManager.GetActiveScene().name == "Level 2")
                {
                    Time.timeScale = 0f;
                    Instantiate(UILiesAhead, new Vector3(0, 0, 0), Quaternion.identity);
                }
                
                // Other scenes do nothing. Each new entry into the trigger spawns another canvas.
                if (SceneManager.GetActiveScene().name == "Level 3")
                {
                    Time.timeScale = 0f;
                    Instantiate(UILongRoad, new Vector3(0, 0, 0), Quaternion.identity);
                }                
            }
        }

}
