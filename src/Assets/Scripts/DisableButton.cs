/*
 * Caches this object's Button at Start, so that disableButton can later make it non-interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisableButton : MonoBehaviour
{
    Button thisButton;
    
    
    void Start()
    {
        thisButton = GetComponent<Button>();
    }

    public void disableButton()
    {
        thisButton.interactable = false;
    }
}
