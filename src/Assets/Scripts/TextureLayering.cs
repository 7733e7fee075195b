using UnityEngine;

/* This script may be repeated because of scene by scene differences. The idea is that 
* you need an NPC to be infront of back objects when the player is behind them and vice versa.
* This fixes that issue.
*/
public class TextureLayering : MonoBehaviour
{   

    //Private player object reference.
    private GameObject Player;
    // Start is called before the first frame update
    void Start()
    {
        //Encase of multiple objects with same tag (not intended in these situations), ensure that the player object is correct.
        Player = GameObject.FindWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        /* The sprite layer is updated based on the position of the player.
        * The update function referenced the player objects position and
        * sorts this object in front of or behind the player.
        */
        PlayerController controlInstance = Player.GetComponent<PlayerController>();
        // Both components are fetched every frame.
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
   
        //if the player is in front of operating game object, set this gameobject behind the player.
        if(controlInstance.transform.position.y > transform.position.y)
        {
            spriteRenderer.sortingLayerName = "Infront Player";
        }

        //else, if the player is behind operating game object, set this game object infront of the player.
        else
        {
            spriteRenderer.sortingLayerName = "NPC";
        }
    }
}
