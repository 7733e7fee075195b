using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

using TMPro;
using System.Linq;
/// <summary>
/// Persistent player: click-to-move and NPC clicks in the three overworld scenes, plus the card
/// counters that battles read.
/// </summary>
public class PlayerController : MonoBehaviour
{
    /*
    * The Player Controllers primary function is for movement, both in the overworld and within the interactions UI Windows. 
    * The status effect was toggled on but isn't yet functional at all.
    */
    
    
    public float speed;

    private Vector3 target;

    public static PlayerController instance;
    
    public Animator animator;

    private float angleDeg;

    //Encase of debuffed effect, its been created as an object that can be interacted with in other scripts.
    public bool Debuffed = false;

    //These are the interactible numbers of each of the card that can be implemented in the post card selection logics. 
    public int PlanAhead = 0;
    public int ProductiveWeek = 0;
    public int Reasssurance = 0;
    public int WorkFrenzy = 0;
    public int SupportNetwork = 0;

    //Player stats.
    public int Health = 100;
    public int time = 3;
    public int Motivation = 5;
    public int Study = 5;
    public int HobbyTime = 2;

    
    private void Awake()
    {
        /* As one enters each of the overworld scenes, the player object both carries onto the next scene as well as
        * deletes itself from the scene if it has already entered the scene.
        * */
        if(instance != null)
        {
            // The first instance wins. Returning stops this duplicate from overwriting instance,
            // which is never cleared here.
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
    //Unused start method, over time important to note what is or isn't in a method.
    void Start()
    {
    }

    
    //Normal player functions. Was more step by step before refactor, but has been initialized here to
    //moved one to one in scene, static. 

    void Update()
    {
        // In other scenes the player persists but ignores input.
        if(SceneManager.GetActiveScene().name == "Level 1 Home" || SceneManager.GetActiveScene().name== "Level 2" || SceneManager.GetActiveScene().name == "Level 3")
        {
            Move();    
            Interact();
        }       
    }
    
    //It determines what the angle of the cursor is in relation
    //to the gameObject. It works as it moves throughout the screen (all corners).
    void FindAngle(Vector3 point)
    {
        Vector3 vectorToTarget = point - transform.position;
        // Rotation is forced to identity every frame and this ignores scale, so the result equals
        // the world-space offset.
        vectorToTarget = transform.InverseTransformDirection(vectorToTarget);

        // The range is -180 to 180, with 0 to the right and 90 up. For example, an offset of (-3,
        // 3) gives 135, which is up.
        angleDeg = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;

        Debug.Log(angleDeg);
    }

    //This move method implements any click that is not a NPC, Sign(Not Yet)
    private void Move()
    {
        // Right-click only, and never while a "Dialogue"-tagged object exists.
        if (Input.GetMouseButtonDown(1) && GameObject.FindWithTag ("Dialogue") == null)
        {
            speed = 8.5f;
            target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        
            // Flattening z keeps the move in the 2D plane and lets the equality check below
            // succeed.
            target.z = transform.position.z;
            FindAngle(target);

            //These angle ranges are devised with positive therefore distance is lessening backwards and vice versa. Both can both be
            /* updated through X and Y but work similarly for both! */
            if(angleDeg >= 150f && angleDeg <= 180f || angleDeg <= -150f && angleDeg >= -180f)
            {
                animator.SetFloat("Horizontal", -1);
                animator.SetFloat("Vertical", 0);
                animator.SetFloat("Speed", speed);
            }

            if(angleDeg <= 30f && angleDeg >= 0f || angleDeg >= -30f && angleDeg <= 0f)
            {
                animator.SetFloat("Horizontal", 1);
                animator.SetFloat("Vertical", 0);
                animator.SetFloat("Speed", speed);
            }

            if(angleDeg < -30f && angleDeg > -150f)
            {
                animator.SetFloat("Vertical", -1);
                animator.SetFloat("Horizontal", 0);
                animator.SetFloat("Speed", speed);
            }

            if(angleDeg > 30f && angleDeg < 150f)
            {
                animator.SetFloat("Vertical", 1);
                animator.SetFloat("Horizontal", 0);
                animator.SetFloat("Speed", speed);
            }

        }


        //The actual function for movement. Without this third down from start the player
        //will not actually move around.
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        transform.rotation = Quaternion.identity;

        //If target gets into a range, test movement speed will be zero. Therefore must exitis full movement method.
        if (transform.position == target || speed == 0f)
        {
            stopMoving();
            // Writing the zeroed speed switches the animator to idle.
            animator.SetFloat("Speed", speed);
        }    


    }

    //Interactions within this script was applied just for NPCs (Fred and Trasha), 
    //but both can and should accoiunt for signs and items as they enter the scene.
    private void Interact()
    {

        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        //Within inspector you must reference the NPC with an item tag label, otherwise all objects
        //of overworld will be applied.
        if (Input.GetMouseButtonDown(0))
        {
            // 2D physics ignores mousePos.z, and only the collider at that point is considered.
            Collider2D direction = Physics2D.OverlapPoint(mousePos);

            // Every "NPC"-tagged collider within 10 units must carry NPC1, or talk() throws on
            // null.
            if (direction != null && direction.tag == "NPC" && Vector3.Distance(direction.transform.position, transform.position) < 10 && GameObject.FindGameObjectWithTag ("Dialogue") == null)

                //Third stipulation: the player is within a certain distance of the NPC to become interactible.

                {
                    //*calling script within the NPC object exclusively. Reminder.
                    direction.GetComponent<NPC1>().talk();

                    //Right now can't move into battle and recruit NPC because NPC has to walk over. Therefore
                    //the player must stop, interact, and speak at the level's end.
                    stopMoving();
                    Debug.Log("talking");
                }
            else
            {
                Debug.Log("Not an NPC");
            }
            
        }
    }

    //stop and continue, used above, speed controller. 
    public void stopMoving()
    {
        speed = 0f;
    }

    public void continueMoving()
    {
        // Resumes toward the last target at 2.6 units per second, slower than the 8.5 set on
        // click.
        speed = 2.6f;
    }

    //These are the particular card choice scripts. This was again done for saving and reading simplicitly.
    //They were referenced within the specific menuUI method defined on the outset of the project for 
    //each of the card/choices.
    public void Plan_Ahead()
    {
        // There is no upper bound. Counters persist with the player across scenes.
        PlanAhead = PlanAhead + 1;
        Debug.Log(PlanAhead);
    }

    public void Productive_week()
    {
        ProductiveWeek = ProductiveWeek + 1;
    }

    public void Re_assurance()
    {
        Reasssurance = Reasssurance + 1;
    }

    public void Work_frenzy()
    {
        WorkFrenzy = WorkFrenzy + 1;
    }

    public void Support_network()
    {
        SupportNetwork = SupportNetwork + 1;
    }
}
