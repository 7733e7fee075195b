using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

 /* The text is typed out line by line, with the NPC talking sound
 * playing while a line is being written. Clicking finishes the current
 * line or moves on to the next one. After the last line the battle is launched.
 */

public class Lvl4DialogueManag : MonoBehaviour
{
    public TextMeshProUGUI text;
    public string[] lines;
    public float textspeed;
    [SerializeField] private AudioSource NPCTalk;

    //data
    private int index;

    // Start is called before the first frame update
    void Start()
    {
        text.text= string.Empty;
        startDialogue();
    }

    // Update is called once per frame
    void Update()
    {
        

        if (Input.GetMouseButtonDown(0))
        {
            //if the current line is fully written
            if(text.text == lines[index]){
                nextline();
            }
            else{
                // Stops TypeLine so it cannot keep appending characters after the whole line is
                // set.
                StopAllCoroutines();
                text.text = lines[index];
            }

        }

        //when the line is fully written
        if(text.text == lines[index].ToString())
            {
                NPCTalk.Stop();
            }

    }

    void startDialogue()
    {
        index =0;
        StartCoroutine(TypeLine());
    }


    IEnumerator TypeLine()
    {

        NPCTalk.Play();


        foreach (char c in lines[index].ToCharArray())
        {
            text.text += c;

            // textspeed is seconds per character in scaled time, so typing halts while
            // Time.timeScale is 0.
            yield return new WaitForSeconds(textspeed);
        }
    }

    void nextline()
    {
        // lines must be non-empty; index never goes past the last entry.
        if(index < lines.Length-1)
        {
            index++;
            text.text = string.Empty;
            StartCoroutine(TypeLine());
        }
        else
        {
            /* On the last line, the battle is launched. Then the dialogue
            * disappears. */
            SceneManager.LoadScene("You");    
            // LoadScene finishes on a later frame, so this line still runs.
            gameObject.SetActive(false);
        }
    }
}
