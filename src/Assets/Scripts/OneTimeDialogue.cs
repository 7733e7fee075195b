using UnityEngine;

/* Used as a guide on how to get the basics of the
 * text to instantiate and disappear, etc.
 */

public class OneTimeDialogue : MonoBehaviour
{   

    //creating a reference to our dialogue object, reference it in editor.
    public GameObject TextPanel;

    //script player object to instantiate while ensuring the player instantiated 
    //is the correct one (level 1, could be duplicates). 
    private GameObject Player;
    void Start(){
        //again, ensuring correct player object.
        Player = GameObject.FindWithTag("NPC");
    }
    void Update()
     {  
        // Text is now activated. If the NPC is interacted with, the speech bubble, text,
        //will instantiate, and the debris (box) will dissipate. Yet npc will still exist. 
        if (!TextPanel.activeInHierarchy)         
        {
            // Runs on the first frame TextPanel is inactive, so the panel must start active or
            // this object removes itself at once.
            Destroy(gameObject);
        }
    }

}
