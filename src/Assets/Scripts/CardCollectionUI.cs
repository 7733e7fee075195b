/*
 * A MonoBehaviour with empty Start and Update hooks, so it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardCollectionUI : MonoBehaviour
{

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
