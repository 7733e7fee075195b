using System.Collections;
using System.Collections.Generic;
using UnityEngine;

    // This script was used to talk about little interjections said by NPCs, totally unrelated to advancing the story or
    //allowing interactions with the players.

public class ThanksDialogue : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(lockouttimer());
    }


    //This function is used if the NPC is talked to and instantiates this script. A coroutine
    //is used in order to time when the object is destroyed (three seconds).
    IEnumerator lockouttimer()
    {
        // The wait uses scaled time, so while timeScale is 0 the bubble stays.
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
    }
}
