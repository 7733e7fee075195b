using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

using TMPro;

/*
* This script is not utlized. The player stats are within their
* individual objects scripts, as each of the bars are initalized by
* data within every scene.
*/
public class PlayerStats : MonoBehaviour
{
    /// <summary>
    /// These fields are separate from PlayerController's. Inside this class, Time names this int,
    /// so UnityEngine.Time would need its full name.
    /// </summary>
    public int Health = 100;
    public int Time =3;
    public int Motivation = 5;
    public int Study = 5;
    public int HobbyTime = 2;

    public int PlanAhead = 0;
    public int ProductiveWeek = 0;
    public int Reasssurance = 0;
    public int WorkFrenzy = 0;
    public int SupportNetwork = 0;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
