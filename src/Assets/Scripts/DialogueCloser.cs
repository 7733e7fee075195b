/*
 * Every frame, activates CardCollUI whenever TextPanel is inactive in the hierarchy, and it never
 * hides CardCollUI again.
 */
using UnityEngine;

public class DialogueCloser : MonoBehaviour
{
    public GameObject TextPanel;
    public GameObject CardCollUI;

    private GameObject Player;

    void Start()
    {
        Player = GameObject.FindWithTag("NPC");
    }

    void Update() {
        if (!TextPanel.activeInHierarchy) {
            CardCollUI.SetActive(true);
        }
    }
}
