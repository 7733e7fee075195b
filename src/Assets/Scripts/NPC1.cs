using UnityEngine;


    // There is no text queue interfacing and no text speed. 
    //It is one line of dialogue. Multiple instances of this code appears in every scene because it
    //must be applied to every NPC with it's own prefab and UI speech bubble.

public class NPC1 : MonoBehaviour
{
    public Canvas SpeechInteraction;

    //Used for prefab instantiation on the clicking of the NPC (object flagged).
    public GameObject thanksInteraction;

    /// <summary>
    /// Starts false unless set in the inspector, and nothing here sets it back.
    /// </summary>
    public bool hastalked;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void talk()
    {

        // The first call shows the speech canvas at the origin. Every later call spawns a thanks
        // bubble 6 units above the NPC.
        if (!hastalked)
        {
            Instantiate(SpeechInteraction, new Vector3(0,0,0), Quaternion.identity);
            hastalked = true;
        }
        else
        {
            Instantiate(thanksInteraction, new Vector3(transform.position.x, transform.position.y + 6f, transform.position.z), Quaternion.identity);
        }
    }
}
