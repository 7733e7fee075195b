using UnityEngine;

    /*
    * This script I used for any NPC (not with text speed)
    * that was a one time interaction that launches a battle.
    * This signifies the end of the level.
    */
public class Lvl2Dialogue : MonoBehaviour
{

    //Same as previous scripts. Created objects to be referenced in the editor.
    public GameObject TextPanel;
    public GameObject Progress;
    private GameObject Player;

    void Start(){

        Player = GameObject.FindWithTag("NPC");

    }

    void Update()
     {  
        /* If the text if false (it should show upon instantiation and be hidden upon 
        * its completion), the NPC model and the NPC dialogue panel should be destroyed
        * when they are in a completed state. Then the progress object (which is a point
        * in the overworld that then launches the battle) is instantiated and placed
        * upon the position that was once held by the NPC (of the level). 
        * This is the basis for the final progress object for the battle.
        */
        if (!TextPanel.activeInHierarchy)         
        {
            // Destroy only takes effect at the end of the frame, so transform.position is still
            // valid for the Instantiate below and Progress is spawned once.
            Destroy(gameObject);
            Instantiate(Progress, transform.position, Quaternion.identity);
        }
    }

}
