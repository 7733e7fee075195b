/*
 * Types each string in lines into text, one character every textspeed seconds, while NPCTalk
 * plays. A left click finishes the current line at once, or moves to the next line if it is
 * already complete. After the last line the object deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class DialogueManager : MonoBehaviour
{
    public TextMeshProUGUI text;
    public string[] lines;

    public float textspeed;

    private GameObject Gm;

    [SerializeField] private AudioSource NPCTalk;

    private int index;

    void Start() {
        text.text = string.Empty;
        startDialogue();

        Gm = GameObject.FindWithTag("GameManager");
    }

	void Update() {
		if (Input.GetMouseButtonDown(0)) {
			if (text.text == lines[index]){
				nextline();
			}
			else {
				// Stops TypeLine so that it adds no more characters after the full line has been
				// set.
				StopAllCoroutines();
				text.text = lines[index];
			}
		}
		
        // The voice stops once the line is fully shown, whether by a click or by typing.
        if (text.text == lines[index].ToString())
        {
            NPCTalk.Stop();
        }
	}

	void startDialogue()
    {
		index = 0;
		StartCoroutine(TypeLine());
	}

    IEnumerator TypeLine() {
        NPCTalk.Play();
        foreach (char c in lines[index].ToCharArray()) {
            text.text += c;
            yield return new WaitForSeconds(textspeed);
        }
    }

    void nextline()
    {
		if (index < lines.Length - 1) {
			index++;
			text.text = string.Empty;
			StartCoroutine(TypeLine());
		} else {
			gameObject.SetActive(false);
        }
	}
}
