/*
 * Places the player at the start of each level: Awake creates it from the Player prefab in the
 * first level, and Start, which runs after Awake, finds the tagged player, halts it and moves it
 * to the scene's spawn point.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    private GameObject spawnPoint;

    public GameObject Player;

    public bool planAheadCollected = false;
    public bool prodWeekCollected = false;
    public bool reAssuranceCollected = false;
    public bool workFrenzyCollected = false;
    public bool supportNetworkCollected = false;

    void Awake()
    {
        // Only the first level spawns a player; later scenes reuse the one PlayerController keeps
        // with DontDestroyOnLoad.
        if (SceneManager.GetActiveScene().name == "Level 1 Home")
        {
            Instantiate(Player, new Vector3(0,0,0), Quaternion.identity);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        spawnPoint = GameObject.FindWithTag("Player");
        // Zero speed stops any move carried over from the previous scene until the next
        // right-click.
        spawnPoint.GetComponent<PlayerController>().stopMoving();

        // Scenes not named below leave the player where it already is.
        if (SceneManager.GetActiveScene().name == "Level 1 Home")
        {
            spawnPoint.transform.position = new Vector2(50.0f,2);
        }

        if (SceneManager.GetActiveScene().name == "Level 2")
        {
            spawnPoint.transform.position = new Vector2 (-2.0f,0);
        }

        if (SceneManager.GetActiveScene().name == "Level 3")
        {
            spawnPoint.transform.position = new Vector2 (50.0f,-5f);
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
