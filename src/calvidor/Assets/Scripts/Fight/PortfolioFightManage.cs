/*
 * Runs a turn-based card battle against a portfolio enemy that summons up to three tasks. Nearly
 * every combat number is kept as integer text in TextMeshPro children named health, defence,
 * attack and time, which the methods read back with int.Parse and write as strings. Start copies
 * the deck counts from the tagged Player's PlayerController and draws the first hand of four.
 * Update then polls the public EnemyTurn and attackAnimation flags each frame and redraws health
 * bars, defence badges, time pips, the end-turn glow and the discard counter from that text. An
 * enemy turn spawns a task into the first empty slot, lets each living task alternate between a
 * 4-point attack and a 4-point guard, refills the time text and deals a new hand, while win or
 * loss is found by polling the health texts and ends in a scene load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class PortfolioFightManage : MonoBehaviour
{
    /// <summary>
    /// The overworld object tagged "Player", found once in Start; its PlayerController supplies the
    /// deck counts and receives the remaining health when the portfolio is beaten.
    /// </summary>
    GameObject Player;

    public GameObject BattlePlayer;
    /// <summary>
    /// The four hand slots; drawCards fills each one's "name", "int", "cost", "EffectImage" and
    /// "BaseImage" children.
    /// </summary>
    public GameObject Card1;
    public GameObject Card2;
    public GameObject Card3;
    public GameObject Card4;
    /// <summary>
    /// Default card base sprite, returned by returnBase for every index except 5 and 9.
    /// </summary>
    public Sprite Stickynote;
    public Sprite StickynoteHover;
    /// <summary>
    /// Base sprite for the Time Pressure card (index 9).
    /// </summary>
    public Sprite DebuffNote;
    public Sprite Heal;
    /// <summary>
    /// Effect sprite shared by Motivation (1) and Work Frenzy (7), and also the fallback
    /// returnSprite gives for an unknown index.
    /// </summary>
    public Sprite Damage;
    public Sprite Defend;
    public Sprite DebuffTime;
    public Sprite HealDef;
    public Sprite TimeNextTurn;
    public Sprite Reroll;
    public Sprite Discard;
    /// <summary>
    /// Base sprite for the Productive Week card (index 5).
    /// </summary>
    public Sprite NoteNoTime;
    public bool useAtkNextTurn = true;
    public bool useDefNextTurn = true;
    public bool UseDef = true;
    public bool UseAtk = true;
    /// <summary>
    /// Cached "HealthIMG" child of BattlePlayer; HealthBars rescales its y axis each frame.
    /// </summary>
    GameObject PlayerHealthBar;
    /// <summary>
    /// Scale of the player bar at Start, taken as the full bar that HealthBars shrinks from.
    /// </summary>
    Vector3 PlayerHealthScaleInitial;
    GameObject Task1HealthBar;
    GameObject Task2HealthBar;
    GameObject Task3HealthBar;
    GameObject PortfolioHealthBar;
    /// <summary>
    /// Captured from Task1's bar only and then applied to all three task bars, so the three bars
    /// are assumed to share one full-size scale.
    /// </summary>
    Vector3 TaskHealthScaleInitial;
    Vector3 PortfolioHealthScaleInitial;
    /// <summary>
    /// Holds the "DiscardText" child that DiscardPileText writes as "used/total".
    /// </summary>
    public GameObject DiscardPileNum;
    /// <summary>
    /// Snapshot of CardsPlayed taken when a hand is dealt, so the counter shows the cards drawn
    /// before the current hand rather than including it.
    /// </summary>
    public int runningCardsUsed;
    /// <summary>
    /// Its Image is swapped between EndTurn and EndTurnGlow by CheckEndTurn.
    /// </summary>
    public GameObject EndTurnButton;
    public Sprite EndTurn;
    public Sprite EndTurnGlow;

    //SFX
    public AudioSource SFX;

    //Player spirite
    public Sprite playerIdle;
    /// <summary>
    /// Shown for 0.2 seconds by playerDamageAnything, then replaced by playerIdle.
    /// </summary>
    public Sprite playerAttack;

    //Portoflio sprites
    public Sprite portfolioIdle;
    public Sprite portfolioHit;
    public Sprite portfolioDamaged;

    //Task sprites
    public Sprite taskIdle;
    public Sprite taskAttack;
    public Sprite taskDamaged;

    //Animations
    public bool attackAnimation;

    //Enemy set up
    public Sprite PortfolioDead;
    /// <summary>
    /// Enemy root object; its "health" and "defence" children are text like the player's, and
    /// spawning a task takes 15 from its health.
    /// </summary>
    public GameObject Portfolio;
    /// <summary>
    /// Guard so the win branch of CheckWinLose runs once: without it the portfolioDie coroutine
    /// would be restarted every frame during its one-second wait.
    /// </summary>
    private bool PortfolioAlive = true;
    /// <summary>
    /// Public trigger for an enemy turn; EnemyTurnCheck runs one turn when it is true and clears it
    /// in the same frame.
    /// </summary>
    public bool EnemyTurn;
    /// <summary>
    /// The three task slots, refilled in the order 1, 2, 3 by portfolioAttack and deactivated by
    /// CheckWinLose when their health text drops to 0 or below.
    /// </summary>
    public GameObject Task1;
    public GameObject Task2;
    public GameObject Task3;
    /// <summary>
    /// Whether the slot holds a living task; cleared in Start and by CheckWinLose, set when
    /// portfolioAttack spawns into the slot.
    /// </summary>
    public bool Task1Alive;
    /// <summary>
    /// True means the task attacks on the next enemy turn; it is flipped after every enemy turn, so
    /// a task alternates attack and guard, starting with an attack the turn after it spawns.
    /// </summary>
    bool Task1Attack;
    public bool Task2Alive;
    bool Task2Attack;
    public bool Task3Alive;
    bool Task3Attack;
    /// <summary>
    /// Nine time pips; updateTime shows the first N of them where N is the player's "time" text.
    /// </summary>
    public GameObject Time1;
    public GameObject Time2;
    public GameObject Time3;
    public GameObject Time4;
    public GameObject Time5;
    public GameObject Time6;
    public GameObject Time7;
    public GameObject Time8;
    public GameObject Time9;
    /// <summary>
    /// Time given to the player at the start of the next player turn; reset to 3 after each enemy
    /// turn and lowered by 1 for every Time Pressure card drawn.
    /// </summary>
    public int nextTime;

    //Cards
    public int Motivation = 5;
    /// <summary>
    /// Each *Used counter is the number of copies of that card already drawn in the current pass
    /// through the deck; randomCard refuses a card type once its counter equals its count.
    /// </summary>
    int MotivationUsed;
    /// <summary>
    /// Like the other card counts except TimePressure, this default is overwritten in Start by the
    /// PlayerController value.
    /// </summary>
    public int Study = 5;
    int StudyUsed;
    public int HobbyTime = 2;
    int HobbyTimeUsed;
    public int PlanAhead;
    int PlanAheadUsed;
    public int ProductiveWeek;
    int ProductiveWeekUsed;
    /// <summary>
    /// Count of the card drawn as index 6, whose displayed name is "Solace".
    /// </summary>
    public int Reasssurance;
    int ReassuranceUsed;
    public int WorkFrenzy;
    int WorkFrenzyUsed;
    public int SupportNetwork;
    int SupportNetworkUsed;
    /// <summary>
    /// Copies of Time Pressure drawn so far in this pass through the deck.
    /// </summary>
    int TimePressureUsed;
    /// <summary>
    /// Total deck size, the sum of all nine card counts as they stood in Start.
    /// </summary>
    int NumCards;
    /// <summary>
    /// Cards drawn since the last deck reset; drawCards compares NumCards minus this with 4 to
    /// decide whether a full hand is left.
    /// </summary>
    int CardsPlayed;
    /// <summary>
    /// Not copied from PlayerController in Start, so the deck holds however many copies this field
    /// has (1 by default).
    /// </summary>
    public int TimePressure = 1;



    // Start is called before the first frame update
    void Start()
    {
        // reset time
        Time.timeScale = 1;

 
        //Get Player
        Player = GameObject.FindGameObjectWithTag("Player");

        // The time scale was reset to 1 just before this, which the sprite coroutines need, since
        // WaitForSeconds counts scaled time and would never finish at a scale of 0. Each card
        // count is copied from PlayerController and its used counter zeroed, so a battle always
        // begins with a full, unshuffled deck.
        Motivation = Player.GetComponent<PlayerController>().Motivation;
        MotivationUsed = 0;

        Study = Player.GetComponent<PlayerController>().Study;
        StudyUsed = 0;

        HobbyTime = Player.GetComponent<PlayerController>().HobbyTime;
        HobbyTimeUsed = 0;

        PlanAhead = Player.GetComponent<PlayerController>().PlanAhead;
        PlanAheadUsed = 0;

        ProductiveWeek = Player.GetComponent<PlayerController>().ProductiveWeek;
        ProductiveWeekUsed = 0;

        Reasssurance = Player.GetComponent<PlayerController>().Reasssurance;
        ReassuranceUsed = 0;

        WorkFrenzy = Player.GetComponent<PlayerController>().WorkFrenzy;
        WorkFrenzyUsed = 0;

        SupportNetwork = Player.GetComponent<PlayerController>().SupportNetwork;
        SupportNetworkUsed = 0;

        // TimePressure gets only its used counter reset here; its count keeps the field's own
        // value.
        TimePressureUsed = 0;
        runningCardsUsed = 0;

        // Each of these objects must have a child named "HealthIMG"; Transform.Find returns null
        // otherwise and the .gameObject access fails.
        PlayerHealthBar = BattlePlayer.transform.Find("HealthIMG").gameObject;
        Task1HealthBar = Task1.transform.Find("HealthIMG").gameObject;
        Task2HealthBar = Task2.transform.Find("HealthIMG").gameObject;
        Task3HealthBar = Task3.transform.Find("HealthIMG").gameObject;
        PortfolioHealthBar = Portfolio.transform.Find("HealthIMG").gameObject;

        // These scales are read before any bar is resized, so they stand for a full bar;
        // HealthBars multiplies their y by the health fraction every frame.
        TaskHealthScaleInitial = Task1HealthBar.GetComponent<RectTransform>().localScale;
        PlayerHealthScaleInitial = PlayerHealthBar.GetComponent<RectTransform>().localScale;
        PortfolioHealthScaleInitial = PortfolioHealthBar.GetComponent<RectTransform>().localScale;

        // Set before the first draw so that a Time Pressure card in the opening hand already
        // lowers the time handed out after the first enemy turn, for example 3 becomes 2.
        nextTime = 3;

        // Example: Motivation 5, Study 5, HobbyTime 2, the other five counts 0 and TimePressure 1
        // give NumCards = 13.
        NumCards = Motivation + Study + HobbyTime + PlanAhead + ProductiveWeek + Reasssurance + WorkFrenzy + SupportNetwork + TimePressure;
        drawCards();

        // All slots start empty, so the first enemy turn always takes the first branch of
        // portfolioAttack and spawns Task1.
        Task1Alive = false; Task2Alive = false; Task3Alive = false;

    }

    // Update is called once per frame
    void Update()
    {
        // EnemyTurnCheck runs first so the health and defence it changes are judged by
        // CheckWinLose and drawn by HealthBars in the same frame.
        EnemyTurnCheck();
        CheckWinLose();
        HealthBars();
        DiscardPileText();
        CheckEndTurn();
        checkAttack();
        updateTime();
    }

    /// <summary>
    /// Shows as many time pips as the player's "time" text says, by comparing the text with "0" to
    /// "8" as strings.
    /// </summary>
    void updateTime()
    {
        // "0" hides every pip; each later branch lights one more pip, so "3" shows Time1 to Time3.
        if (BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text == "0")
        {
            Time1.SetActive(false);
            Time2.SetActive(false);
            Time3.SetActive(false);
            Time4.SetActive(false);
            Time5.SetActive(false);
            Time6.SetActive(false);
            Time7.SetActive(false);
            Time8.SetActive(false);
            Time9.SetActive(false);
        }else if (BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text == "1")
        {
            Time1.SetActive(true);
            Time2.SetActive(false);
            Time3.SetActive(false);
            Time4.SetActive(false);
            Time5.SetActive(false);
            Time6.SetActive(false);
            Time7.SetActive(false);
            Time8.SetActive(false);
            Time9.SetActive(false);
        }
        else if (BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text == "2")
        {
            Time1.SetActive(true);
            Time2.SetActive(true);
            Time3.SetActive(false);
            Time4.SetActive(false);
            Time5.SetActive(false);
            Time6.SetActive(false);
            Time7.SetActive(false);
            Time8.SetActive(false);
            Time9.SetActive(false);
        }
        else if (BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text == "3")
        {
            Time1.SetActive(true);
            Time2.SetActive(true);
            Time3.SetActive(true);
            Time4.SetActive(false);
            Time5.SetActive(false);
            Time6.SetActive(false);
            Time7.SetActive(false);
            Time8.SetActive(false);
            Time9.SetActive(false);
        }
        else if (BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text == "4")
        {
            Time1.SetActive(true);
            Time2.SetActive(true);
            Time3.SetActive(true);
            Time4.SetActive(true);
            Time5.SetActive(false);
            Time6.SetActive(false);
            Time7.SetActive(false);
            Time8.SetActive(false);
            Time9.SetActive(false);
        }
        else if (BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text == "5")
        {
            Time1.SetActive(true);
            Time2.SetActive(true);
            Time3.SetActive(true);
            Time4.SetActive(true);
            Time5.SetActive(true);
            Time6.SetActive(false);
            Time7.SetActive(false);
            Time8.SetActive(false);
            Time9.SetActive(false);
        }
        else if (BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text == "6")
        {
            Time1.SetActive(true);
            Time2.SetActive(true);
            Time3.SetActive(true);
            Time4.SetActive(true);
            Time5.SetActive(true);
            Time6.SetActive(true);
            Time7.SetActive(false);
            Time8.SetActive(false);
            Time9.SetActive(false);
        }
        else if (BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text == "7")
        {
            Time1.SetActive(true);
            Time2.SetActive(true);
            Time3.SetActive(true);
            Time4.SetActive(true);
            Time5.SetActive(true);
            Time6.SetActive(true);
            Time7.SetActive(true);
            Time8.SetActive(false);
            Time9.SetActive(false);
        }
        else if (BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text == "8")
        {
            Time1.SetActive(true);
            Time2.SetActive(true);
            Time3.SetActive(true);
            Time4.SetActive(true);
            Time5.SetActive(true);
            Time6.SetActive(true);
            Time7.SetActive(true);
            Time8.SetActive(true);
            Time9.SetActive(false);
        }
        else
        {
            // Any text that is not "0" to "8" lands here, so "9", "10" or a negative number all
            // light all nine pips.
            Time1.SetActive(true);
            Time2.SetActive(true);
            Time3.SetActive(true);
            Time4.SetActive(true);
            Time5.SetActive(true);
            Time6.SetActive(true);
            Time7.SetActive(true);
            Time8.SetActive(true);
            Time9.SetActive(true);
        }
    }

    /// <summary>
    /// Highlights the end-turn button once the player's time text reads exactly "0", and restores
    /// the plain sprite for any other value.
    /// </summary>
    void CheckEndTurn()
    {
        if(BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text == "0")
        {
            EndTurnButton.GetComponent<Image>().sprite = EndTurnGlow;
        }else
        {
            EndTurnButton.GetComponent<Image>().sprite = EndTurn;
        }
    }

    /// <summary>
    /// Writes "runningCardsUsed/NumCards"; with NumCards 13 and a second hand just dealt this reads
    /// "4/13", because the snapshot is taken before the four new cards are counted.
    /// </summary>
    void DiscardPileText()
    {
        DiscardPileNum.transform.Find("DiscardText").GetComponent<TextMeshProUGUI>().text = runningCardsUsed.ToString() + "/" + NumCards.ToString();
    }

    /// <summary>
    /// Recomputes every bar and defence badge from the text values each frame; every "health" and
    /// "defence" text parsed here must hold an integer or int.Parse throws, including those of
    /// inactive tasks.
    /// </summary>
    void HealthBars()
    {
        // The player bar treats 100 as full: health "60" scales the bar's y to 0.6 of its starting
        // height while x and z stay as captured.
        PlayerHealthBar.GetComponent<RectTransform>().localScale = new Vector3(PlayerHealthScaleInitial.x, PlayerHealthScaleInitial.y * (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) / 100.0f), PlayerHealthScaleInitial.z);
        // Task bars treat 15 as full, the health portfolioAttack gives a new task; health "6"
        // gives 0.4 of the height.
        Task1HealthBar.GetComponent<RectTransform>().localScale = new Vector3(TaskHealthScaleInitial.x, TaskHealthScaleInitial.y * (int.Parse(Task1.transform.Find("health").GetComponent<TextMeshProUGUI>().text) / 15.0f), TaskHealthScaleInitial.z);
        Task2HealthBar.GetComponent<RectTransform>().localScale = new Vector3(TaskHealthScaleInitial.x, TaskHealthScaleInitial.y * (int.Parse(Task2.transform.Find("health").GetComponent<TextMeshProUGUI>().text) / 15.0f), TaskHealthScaleInitial.z);
        Task3HealthBar.GetComponent<RectTransform>().localScale = new Vector3(TaskHealthScaleInitial.x, TaskHealthScaleInitial.y * (int.Parse(Task3.transform.Find("health").GetComponent<TextMeshProUGUI>().text) / 15.0f), TaskHealthScaleInitial.z);
        // The portfolio bar treats 120 as full, so each 15-point task spawn removes an eighth of
        // it.
        PortfolioHealthBar.GetComponent<RectTransform>().localScale = new Vector3(PortfolioHealthScaleInitial.x, PortfolioHealthScaleInitial.y * (int.Parse(Portfolio.transform.Find("health").GetComponent<TextMeshProUGUI>().text) / 120.0f), PortfolioHealthScaleInitial.z);

        // A defence of exactly 0 hides both the number and its icon; any other value, negatives
        // included, shows them.
        if((int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) == 0))
        {
            BattlePlayer.transform.Find("defence").gameObject.SetActive(false);
            BattlePlayer.transform.Find("DefenceIMG").gameObject.SetActive(false);
        }
        else
        {
            BattlePlayer.transform.Find("defence").gameObject.SetActive(true);
            BattlePlayer.transform.Find("DefenceIMG").gameObject.SetActive(true);

        }

        if ((int.Parse(Task1.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) == 0))
        {
            Task1.transform.Find("defence").gameObject.SetActive(false);
            Task1.transform.Find("DefenceIMG").gameObject.SetActive(false);
        }
        else
        {
            Task1.transform.Find("defence").gameObject.SetActive(true);
            Task1.transform.Find("DefenceIMG").gameObject.SetActive(true);
        }

        if ((int.Parse(Task2.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) == 0))
        {
            Task2.transform.Find("defence").gameObject.SetActive(false);
            Task2.transform.Find("DefenceIMG").gameObject.SetActive(false);
        }
        else
        {
            Task2.transform.Find("defence").gameObject.SetActive(true);
            Task2.transform.Find("DefenceIMG").gameObject.SetActive(true);
        }

        if ((int.Parse(Task3.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) == 0))
        {
            Task3.transform.Find("defence").gameObject.SetActive(false);
            Task3.transform.Find("DefenceIMG").gameObject.SetActive(false);
        }
        else
        {
            Task3.transform.Find("defence").gameObject.SetActive(true);
            Task3.transform.Find("DefenceIMG").gameObject.SetActive(true);
        }

        if ((int.Parse(Portfolio.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) == 0))
        {
            Portfolio.transform.Find("defence").gameObject.SetActive(false);
            Portfolio.transform.Find("DefenceIMG").gameObject.SetActive(false);
        }
        else
        {
            Portfolio.transform.Find("defence").gameObject.SetActive(true);
            Portfolio.transform.Find("DefenceIMG").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Performs one enemy turn when the EnemyTurn flag is set, then hands control back to the
    /// player with fresh time and a new hand.
    /// </summary>
    void EnemyTurnCheck()
    {
        // Enemy attack
        if (EnemyTurn)
        {
            // The tasks attack before the player's defence is cleared below, so defence gained
            // during the player turn absorbs this turn's attacks.
            portfolioAttack();
            EnemyTurn = false;
            // The player's time for the new turn comes from nextTime, which may have been lowered
            // by Time Pressure cards in the previous hand; it is then reset to 3 so that the draw
            // below can lower it again for the following turn.
            BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text = nextTime.ToString();
            nextTime = 3;
            // Drawing after the reset means Time Pressure cards in this hand reduce the next
            // turn's time, not the current one. Player defence is zeroed afterwards, so it lasts
            // only through one enemy turn.
            drawCards();

            // Player defence resets to 0
            BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
        } 
         
    }

    //the attack pattern is just to add a task each turn
    void portfolioAttack()
    {
        // Only one branch runs per turn, chosen by the first empty slot in the order Task1, Task2,
        // Task3: that slot gets a new task, and every already-living task takes its alternating
        // action. When all three are alive, none spawns and all three act.
        int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text);

        // Reached whenever Task1 is missing, including when it died while Task2 or Task3 still
        // lives; those survivors still act below.
        if (Task1Alive == false) //if there is not a task 1 create task 1
        {
            Task1Alive = true;
            Task1.SetActive(true);
            Task1.transform.Find("health").GetComponent<TextMeshProUGUI>().text = "15";
            // Each spawn costs the portfolio 15 health, so three spawns from a full 120 leave 75.
            Portfolio.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(Portfolio.transform.Find("health").GetComponent<TextMeshProUGUI>().text) - 15).ToString(); // task spawn damage
            // A new task starts in attack mode but does not strike on the turn it appears; its
            // first attack comes on the next enemy turn.
            Task1Attack = true; //indicate that the task will attack the next turn
            Task1.transform.Find("AtkIMG").gameObject.SetActive(true);
            Task1.transform.Find("attack").gameObject.SetActive(true);
            // Only the displayed attack number is set here; the damage dealt below is a fixed 4 in
            // code, not read from this text.
            Task1.transform.Find("attack").GetComponent<TextMeshProUGUI>().text = "4";
            Task1.transform.Find("DefenceIMG").gameObject.SetActive(false);
            Task1.transform.Find("defence").gameObject.SetActive(false);
            // Flashes the portfolio's damaged sprite for half a second to show the spawn cost.
            StartCoroutine(portfoliospawn());

            //if the other tasks are alive and are going to attack start the attack
            if (Task2Alive == true)
            {

                // An attacking task first drops its own guard to 0, then hits the player for 4.
                if(Task2Attack == true)
                {

                    Task2.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";

                    // Defence soaks damage first. With defence 3, it becomes -1, the -1 is added
                    // to health and defence is set to 0, so 1 point gets through; with defence 6
                    // it simply becomes 2 and health is untouched.
                    if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) > 0)
                    {
                        BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) - 4).ToString();
                        if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) < 0)
                        {
                            // Adding the negative leftover defence to health subtracts the damage
                            // that defence could not absorb.
                            BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) + int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text)).ToString();
                            BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
                        }

                    }
                    else
                    {
                        // With no defence the full 4 is taken from health.
                        BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) - 4).ToString();
                    }

                    // After attacking, the task switches its display to a guard of 4 for the
                    // player's turn, and taskhit plays its attack sprite for 0.2 seconds.
                    Task2.transform.Find("AtkIMG").gameObject.SetActive(false);
                    Task2.transform.Find("attack").gameObject.SetActive(false);
                    Task2.transform.Find("DefenceIMG").gameObject.SetActive(true);
                    Task2.transform.Find("defence").gameObject.SetActive(true);
                    Task2.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "4";
                    StartCoroutine(taskhit(Task2));
                }
                else
                {
                    // A task not attacking this turn loses its guard and shows its attack badge,
                    // warning that it will strike next enemy turn.
                    Task2.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
                    Task2.transform.Find("AtkIMG").gameObject.SetActive(true);
                    Task2.transform.Find("attack").gameObject.SetActive(true);
                    Task2.transform.Find("DefenceIMG").gameObject.SetActive(false);
                    Task2.transform.Find("defence").gameObject.SetActive(false);
                }

                // The flip alternates the task between attacking and guarding on every enemy turn
                // it survives.
                Task2Attack = !Task2Attack; // indicate for the next turn it will not attack
            }

 
            //if the other tasks are alive and are going to attack start the attack
            if (Task3Alive == true)
            {

                if (Task3Attack == true)
                {

                    Task3.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";

                    if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) > 0)
                    {
                        BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) - 4).ToString();
                        if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) < 0)
                        {
                            BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) + int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text)).ToString();
                            BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
                        }

                    }
                    else
                    {
                        BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) - 4).ToString();
                    }

                    Task3.transform.Find("AtkIMG").gameObject.SetActive(false);
                    Task3.transform.Find("attack").gameObject.SetActive(false);
                    Task3.transform.Find("DefenceIMG").gameObject.SetActive(true);
                    Task3.transform.Find("defence").gameObject.SetActive(true);
                    Task3.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "4";
                    StartCoroutine(taskhit(Task3));
                }
                else
                {
                    Task3.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
                    Task3.transform.Find("AtkIMG").gameObject.SetActive(true);
                    Task3.transform.Find("attack").gameObject.SetActive(true);
                    Task3.transform.Find("DefenceIMG").gameObject.SetActive(false);
                    Task3.transform.Find("defence").gameObject.SetActive(false);
                }

                Task3Attack = !Task3Attack; // indicate for the next turn it will not attack
            }
            // With fewer than three tasks the portfolio holds no defence.
            Portfolio.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";

        }
        else if (Task2Alive == false) //if there is not a task 2 create task 2
        {
            // Task1 exists in this branch, so it acts before Task2 is spawned; Task2 then waits a
            // turn before its first attack.
            if (Task1Attack == true)
            {

                Task1.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";

                if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) > 0)
                {
                    BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) - 4).ToString();
                    if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) < 0)
                    {
                        BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) + int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text)).ToString();
                        BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
                    }

                }
                else
                {
                    BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) - 4).ToString();
                }

                Task1.transform.Find("AtkIMG").gameObject.SetActive(false);
                Task1.transform.Find("attack").gameObject.SetActive(false);
                Task1.transform.Find("DefenceIMG").gameObject.SetActive(true);
                Task1.transform.Find("defence").gameObject.SetActive(true);
                Task1.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "4";
                StartCoroutine(taskhit(Task1));
            }
            else
            {
                Task1.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
                Task1.transform.Find("AtkIMG").gameObject.SetActive(true);
                Task1.transform.Find("attack").gameObject.SetActive(true);
                Task1.transform.Find("DefenceIMG").gameObject.SetActive(false);
                Task1.transform.Find("defence").gameObject.SetActive(false);
            }

            Task1Attack = !Task1Attack; // indicate for the next turn it will not attack











            // Same spawn steps as for Task1: health 15, 15 taken from the portfolio, attack mode
            // with a displayed attack of 4 and the guard hidden.
            Task2Alive = true;
            Task2.SetActive(true);
            Task2.transform.Find("health").GetComponent<TextMeshProUGUI>().text = "15";
            Portfolio.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(Portfolio.transform.Find("health").GetComponent<TextMeshProUGUI>().text) - 15).ToString(); // task spawn damage
            Task2Attack = true; //indicate that the task will attack the next turn
            Task2.transform.Find("AtkIMG").gameObject.SetActive(true);
            Task2.transform.Find("attack").gameObject.SetActive(true);
            Task2.transform.Find("attack").GetComponent<TextMeshProUGUI>().text = "4";
            Task2.transform.Find("DefenceIMG").gameObject.SetActive(false);
            Task2.transform.Find("defence").gameObject.SetActive(false);
            StartCoroutine(portfoliospawn());

            // Task3 can be alive here only if Task2 died earlier, since slots fill in order.
            if (Task3Alive == true)
            {

                if (Task3Attack == true)
                {

                    Task3.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";

                    if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) > 0)
                    {
                        BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) - 4).ToString();
                        if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) < 0)
                        {
                            BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) + int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text)).ToString();
                            BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
                        }

                    }
                    else
                    {
                        BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) - 4).ToString();
                    }

                    Task3.transform.Find("AtkIMG").gameObject.SetActive(false);
                    Task3.transform.Find("attack").gameObject.SetActive(false);
                    Task3.transform.Find("DefenceIMG").gameObject.SetActive(true);
                    Task3.transform.Find("defence").gameObject.SetActive(true);
                    Task3.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "4";
                    StartCoroutine(taskhit(Task3));
                }
                else
                {
                    Task3.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
                    Task3.transform.Find("AtkIMG").gameObject.SetActive(true);
                    Task3.transform.Find("attack").gameObject.SetActive(true);
                    Task3.transform.Find("DefenceIMG").gameObject.SetActive(false);
                    Task3.transform.Find("defence").gameObject.SetActive(false);
                }

                Task3Attack = !Task3Attack; // indicate for the next turn it will not attack
            }
            // Still fewer than three tasks once this one spawns, so the portfolio defence stays 0.
            Portfolio.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";

        }



        else if (Task3Alive == false) //if there is not a task 3 create task 3
        {


            // Task1 and Task2 both exist in this branch, so both act before Task3 is spawned.
            Task1.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";

            if (Task1Attack == true)
            {

                Task1.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";

                if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) > 0)
                {
                    BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) - 4).ToString();
                    if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) < 0)
                    {
                        BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) + int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text)).ToString();
                        BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
                    }

                }
                else
                {
                    BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) - 4).ToString();
                }

                Task1.transform.Find("AtkIMG").gameObject.SetActive(false);
                Task1.transform.Find("attack").gameObject.SetActive(false);
                Task1.transform.Find("DefenceIMG").gameObject.SetActive(true);
                Task1.transform.Find("defence").gameObject.SetActive(true);
                Task1.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "4";
                StartCoroutine(taskhit(Task1));
            }
            else
            {
                Task1.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
                Task1.transform.Find("AtkIMG").gameObject.SetActive(true);
                Task1.transform.Find("attack").gameObject.SetActive(true);
                Task1.transform.Find("DefenceIMG").gameObject.SetActive(false);
                Task1.transform.Find("defence").gameObject.SetActive(false);
            }

            Task1Attack = !Task1Attack; // indicate for the next turn it will not attack

            // Task2 takes the same alternating action as Task1, using the same 4-point damage rule
            // against the player's defence.
            if (Task2Attack == true)
            {

                Task2.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";

                if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) > 0)
                {
                    BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) - 4).ToString();
                    if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) < 0)
                    {
                        BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) + int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text)).ToString();
                        BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
                    }

                }
                else
                {
                    BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) - 4).ToString();
                }

                Task2.transform.Find("AtkIMG").gameObject.SetActive(false);
                Task2.transform.Find("attack").gameObject.SetActive(false);
                Task2.transform.Find("DefenceIMG").gameObject.SetActive(true);
                Task2.transform.Find("defence").gameObject.SetActive(true);
                Task2.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "4";
                StartCoroutine(taskhit(Task2));
            }
            else
            {
                Task2.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
                Task2.transform.Find("AtkIMG").gameObject.SetActive(true);
                Task2.transform.Find("attack").gameObject.SetActive(true);
                Task2.transform.Find("DefenceIMG").gameObject.SetActive(false);
                Task2.transform.Find("defence").gameObject.SetActive(false);
            }

            Task2Attack = !Task2Attack; // indicate for the next turn it will not attack




            // Spawning the third task; unlike the first two branches, nothing else acts after it.
            Task3.SetActive(true);
            Task3.transform.Find("health").GetComponent<TextMeshProUGUI>().text = "15";
            Portfolio.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(Portfolio.transform.Find("health").GetComponent<TextMeshProUGUI>().text) - 15).ToString(); // task spawn damage
            Task3Attack = true; //indicate that the task will attack the next turn
            Task3Alive = true; // this one actually becomes alive
            // The portfolio defence is cleared here, so it reaches 7 only on a turn that starts
            // with all three tasks alive.
            Portfolio.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0"; //remove portfolio defence visual
            Task3.transform.Find("AtkIMG").gameObject.SetActive(true);
            Task3.transform.Find("attack").gameObject.SetActive(true);
            Task3.transform.Find("attack").GetComponent<TextMeshProUGUI>().text = "4";
            Task3.transform.Find("DefenceIMG").gameObject.SetActive(false);
            Task3.transform.Find("defence").gameObject.SetActive(false);

            StartCoroutine(portfoliospawn());
        }

        else if (Task1Alive && Task2Alive && Task3Alive) // if all tasks are alive
        {
            // Reached only with all three slots alive, since each earlier branch catches an empty
            // slot; no spawn happens and all three tasks act.
            if (Task1Attack == true)
            {

                Task1.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";

                if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) > 0)
                {
                    BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) - 4).ToString();
                    if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) < 0)
                    {
                        BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) + int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text)).ToString();
                        BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
                    }

                }
                else
                {
                    BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) - 4).ToString();
                }

                Task1.transform.Find("AtkIMG").gameObject.SetActive(false);
                Task1.transform.Find("attack").gameObject.SetActive(false);
                Task1.transform.Find("DefenceIMG").gameObject.SetActive(true);
                Task1.transform.Find("defence").gameObject.SetActive(true);
                Task1.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "4";
                StartCoroutine(taskhit(Task1));
            }else
            {
                Task1.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
                Task1.transform.Find("AtkIMG").gameObject.SetActive(true);
                Task1.transform.Find("attack").gameObject.SetActive(true);
                Task1.transform.Find("DefenceIMG").gameObject.SetActive(false);
                Task1.transform.Find("defence").gameObject.SetActive(false);
            }

            Task1Attack = !Task1Attack; // indicate for the next turn it will not attack

            if (Task2Attack == true)
            {

                Task2.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";

                if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) > 0)
                {
                    BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) - 4).ToString();
                    if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) < 0)
                    {
                        BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) + int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text)).ToString();
                        BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
                    }

                }
                else
                {
                    BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) - 4).ToString();
                }

                Task2.transform.Find("AtkIMG").gameObject.SetActive(false);
                Task2.transform.Find("attack").gameObject.SetActive(false);
                Task2.transform.Find("DefenceIMG").gameObject.SetActive(true);
                Task2.transform.Find("defence").gameObject.SetActive(true);
                Task2.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "4";
                StartCoroutine(taskhit(Task2));
            }else
            {
                Task2.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
                Task2.transform.Find("AtkIMG").gameObject.SetActive(true);
                Task2.transform.Find("attack").gameObject.SetActive(true);
                Task2.transform.Find("DefenceIMG").gameObject.SetActive(false);
                Task2.transform.Find("defence").gameObject.SetActive(false);
            }

            Task2Attack = !Task2Attack; // indicate for the next turn it will not attack

            if (Task3Attack == true)
            {

                Task3.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";

                if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) > 0)
                {
                    BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) - 4).ToString();
                    if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) < 0)
                    {
                        BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) + int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text)).ToString();
                        BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
                    }

                }
                else
                {
                    BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) - 4).ToString();
                }

                Task3.transform.Find("AtkIMG").gameObject.SetActive(false);
                Task3.transform.Find("attack").gameObject.SetActive(false);
                Task3.transform.Find("DefenceIMG").gameObject.SetActive(true);
                Task3.transform.Find("defence").gameObject.SetActive(true);
                Task3.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "4";
                StartCoroutine(taskhit(Task3));
            }
            else
            {
                Task3.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
                Task3.transform.Find("AtkIMG").gameObject.SetActive(true);
                Task3.transform.Find("attack").gameObject.SetActive(true);
                Task3.transform.Find("DefenceIMG").gameObject.SetActive(false);
                Task3.transform.Find("defence").gameObject.SetActive(false);
            }

            Task3Attack = !Task3Attack; // indicate for the next turn it will not attack
            // While all three tasks stand, the portfolio holds 7 defence until a later turn with
            // an empty slot clears it.
            Portfolio.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "7"; // give the enemy 7 defence since there are 3 tasks
            
        }



    }

    //Check Win Conditions
    void CheckWinLose()
    {

        // A task whose health text is 0 or below is marked dead and hidden, freeing its slot for
        // the next spawn in portfolioAttack.
        if (int.Parse(Task1.transform.Find("health").GetComponent<TextMeshProUGUI>().text) <= 0)
        {
            Task1Alive = false;
            Task1.SetActive(false);
        }

        if (int.Parse(Task2.transform.Find("health").GetComponent<TextMeshProUGUI>().text) <= 0)
        {
            Task2Alive = false;
            Task2.SetActive(false);
        }

        if (int.Parse(Task3.transform.Find("health").GetComponent<TextMeshProUGUI>().text) <= 0)
        {
            Task3Alive = false;
            Task3.SetActive(false);
        }

        //If Portfolio dies, player back to update portfolio scene
        if (int.Parse(Portfolio.transform.Find("health").GetComponent<TextMeshProUGUI>().text) <= 0 && PortfolioAlive)
        {
            // Runs at most once per battle: the health is pinned at "0" and the flag blocks a
            // repeat while portfolioDie waits.
            PortfolioAlive = false;
            Portfolio.transform.Find("health").GetComponent<TextMeshProUGUI>().text = "0";
            // Carries the battle health back to PlayerController before the scene changes.
            Player.GetComponent<PlayerController>().Health = int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text);
            // The scene switch to "Level 2" comes one second later from the coroutine, leaving the
            // dead sprite on screen.
            StartCoroutine(portfolioDie());
        }

        //If player dies, death screen
        if (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) <= 0)
        {
            // A loss has no delay: health is pinned at "0", the overworld Player is reactivated
            // and "Level 1 Home" loads at once.
            BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = "0";
            Player.SetActive(true);
            SceneManager.LoadScene("Level 1 Home");
           
        }

        
    }

    // Player turn and cards
    void drawCards()
    {
        // If not all cards are used
        if (NumCards - CardsPlayed >= 4)
        {
            // Reached only when at least four undrawn cards remain, so all four randomCard calls
            // below find a card without a deck reset. The counter snapshot is taken before
            // drawing.
            runningCardsUsed = CardsPlayed;

            // Make Cards visible
            Card1.SetActive(true);
            // All four slots are shown again, even if cards were hidden during the previous player
            // turn.
            Card2.SetActive(true);
            Card3.SetActive(true);
            Card4.SetActive(true);

            // Retrieve card info to display
            int var = randomCard();
            // The same index drives every field of a slot, so name, effect value, cost and both
            // images stay consistent for the card drawn.
            Card1.transform.Find("name").GetComponent<TextMeshProUGUI>().text = returnName(var);
            Card1.transform.Find("int").GetComponent<TextMeshProUGUI>().text = ReturnEffectValue(var).ToString();
            Card1.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = returnCost(var).ToString();
            Card1.transform.Find("EffectImage").GetComponent<Image>().sprite = returnSprite(var);
            Card1.transform.Find("BaseImage").GetComponent<Image>().sprite = returnBase(var);
      

            int var2 = randomCard();
            Card2.transform.Find("name").GetComponent<TextMeshProUGUI>().text = returnName(var2);
            Card2.transform.Find("int").GetComponent<TextMeshProUGUI>().text = ReturnEffectValue(var2).ToString();
            Card2.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = returnCost(var2).ToString();
            Card2.transform.Find("EffectImage").GetComponent<Image>().sprite = returnSprite(var2);
            Card2.transform.Find("BaseImage").GetComponent<Image>().sprite = returnBase(var2);
  

            int var3 = randomCard();
            Card3.transform.Find("name").GetComponent<TextMeshProUGUI>().text = returnName(var3);
            // ReturnEffectValue and returnCost already return strings, so these lines match
            // Card1's without the ToString call.
            Card3.transform.Find("int").GetComponent<TextMeshProUGUI>().text = ReturnEffectValue(var3);
            Card3.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = returnCost(var3);
            Card3.transform.Find("EffectImage").GetComponent<Image>().sprite = returnSprite(var3);
            Card3.transform.Find("BaseImage").GetComponent<Image>().sprite = returnBase(var3);

            int var4 = randomCard();
            Card4.transform.Find("name").GetComponent<TextMeshProUGUI>().text = returnName(var4);
            Card4.transform.Find("int").GetComponent<TextMeshProUGUI>().text = ReturnEffectValue(var4).ToString();
            Card4.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = returnCost(var4).ToString();
            Card4.transform.Find("EffectImage").GetComponent<Image>().sprite = returnSprite(var4);
            Card4.transform.Find("BaseImage").GetComponent<Image>().sprite = returnBase(var4);
        }
        else // If all cards are used, reset used cards to have none be used and draw 4
        {
            // Fewer than four cards left means the remainder is dropped: with NumCards 13, three
            // hands use 12 cards and the last card is returned to the deck here. This needs
            // NumCards of at least 4, or the call below keeps finding too few cards and recursing.
            MotivationUsed = 0;
            StudyUsed = 0;
            HobbyTimeUsed = 0;
            PlanAheadUsed = 0;
            ProductiveWeekUsed = 0;
            ReassuranceUsed = 0;
            WorkFrenzyUsed = 0;
            SupportNetworkUsed = 0;
            TimePressureUsed = 0;
            CardsPlayed = 0;
            runningCardsUsed = 0;
            // After the reset NumCards minus 0 is at least 4 when the deck has four cards, so this
            // second call deals the hand.
            drawCards();
            
        }
    }

    /// <summary>
    /// Draws one card index from 1 to 9 and records it as drawn; drawCards relies on it to never
    /// return a type whose copies are all used.
    /// </summary>
    public int randomCard()
    {
        // If all cards are used, reset used cards to have none be used, as drawCards does
        if (CardsPlayed >= NumCards)
        {
            // Never reached from drawCards, which ensures four cards remain before drawing, but it
            // keeps a direct public call from looping forever on an exhausted deck.
            MotivationUsed = 0;
            StudyUsed = 0;
            HobbyTimeUsed = 0;
            PlanAheadUsed = 0;
            ProductiveWeekUsed = 0;
            ReassuranceUsed = 0;
            WorkFrenzyUsed = 0;
            SupportNetworkUsed = 0;
            TimePressureUsed = 0;
            CardsPlayed = 0;
            runningCardsUsed = 0;
        }
        // Random.Range with ints excludes the upper bound, so index is 1 to 9. Each type has a
        // 1-in-9 chance per roll whatever its remaining copies, so a type with one copy left is as
        // likely as one with five.
        int index = UnityEngine.Random.Range(1, 10);
        // If card is still need, and not yet played, return index
        if (index == 1 && Motivation > 0 && MotivationUsed != Motivation)
        {
            // The used counter climbs by one from 0 and the != test stops it at the count; a count
            // of 0 is rejected by the > 0 test.
            MotivationUsed++;
            CardsPlayed++;
            return index;
        }
        else if (index == 2 && Study > 0 && StudyUsed != Study)
        {
            StudyUsed++;
            CardsPlayed++;
            return index;
        }
        else if (index == 3 && HobbyTime > 0 && HobbyTimeUsed != HobbyTime)
        {
            HobbyTimeUsed++;
            CardsPlayed++;
            return index;
        }
        else if (index == 4 && PlanAhead > 0 && PlanAheadUsed != PlanAhead)
        {
            PlanAheadUsed++;
            CardsPlayed++;
            return index;
        }
        else if (index == 5 && ProductiveWeek > 0 && ProductiveWeekUsed != ProductiveWeek)
        {
            ProductiveWeekUsed++;
            CardsPlayed++;
            return index;
        }
        else if(index == 7 && WorkFrenzy > 0 && WorkFrenzyUsed != WorkFrenzy)
        {
            // Index 7 is tested before 6; each test checks a different index, so the order does
            // not change which card is drawn.
            WorkFrenzyUsed++;
            CardsPlayed++;
            return index;
        }
        else if (index == 6 && Reasssurance > 0 && ReassuranceUsed != Reasssurance)
        {
            // The count field is spelled Reasssurance and its counter ReassuranceUsed.
            ReassuranceUsed++;
            CardsPlayed++;
            return index;
        }
        else if (index == 8 && SupportNetwork > 0 && SupportNetworkUsed != SupportNetwork)
        {
            SupportNetworkUsed++;
            CardsPlayed++;
            return index;
        }
        else if (index == 9 && TimePressure > 0 && TimePressureUsed != TimePressure)
        {
            // Drawing Time Pressure takes its effect immediately: nextTime drops by 1, reducing
            // the time EnemyTurnCheck gives after the next enemy turn.
            TimePressureUsed++;
            CardsPlayed++;
            nextTime -= 1;
            return index;
        }
        else
        {
            // Rolled a type with no copies left, so it rolls again; the expected number of retries
            // grows as fewer types have copies remaining.
            return randomCard();
        }
    }

    /// <summary>
    /// Display name for each card index; index 6 is shown as "Solace" while its count is
    /// Reasssurance.
    /// </summary>
    public string returnName(int index)
    {
        if (index == 1)
        {
            return "Motivation";
        }
        else if (index == 2)
        {
            return "Study";
        }
        else if (index == 3)
        {
            return "Hobby Time";
        }
        else if (index == 4)
        {
            return "Plan Ahead";
        }
        else if (index == 5)
        {
            return "Productive Week";
        }
        else if (index == 6)
        {
            return "Solace";
        }
        else if (index == 7)
        {
            return "Work Frenzy";
        }
        else if (index == 8)
        {
            return "Support Network";
        }
        else if (index == 9)
        {
            return "Time Pressure";
        }
        // Any index outside 1 to 9 is shown as "Index was:" followed by the number.
        return "Index was:" + index.ToString();
    }

    /// <summary>
    /// Text for a card's "int" field, returned as a string so that multi-value and blank entries
    /// fit the same field.
    /// </summary>
    public string ReturnEffectValue(int index)
    {
        if (index == 1)
        {
            return "5";
            // damage
        }
        else if (index == 2)
        {
            return "5";
            //defend
        }
        else if (index == 3)
        {
            return "10";
            //heal
        }
        else if (index == 4)
        {
            return "2";
            // Make 2 up time next turn
        }
        else if (index == 5)
        {
            // Productive Week and Support Network show no effect number.
            return "";
            // reroll
        }
        else if (index == 6)
        {
            // The heal-and-defend card shows both values in one string, separated by two spaces:
            // "5  5".
            return "5"+ "  " + "5";
            // heal and def
        }
        else if (index == 7)
        {
            return "15";
            // bigger dmae
        }
        else if (index == 8)
        {
            return "";
            // discard 1 card
        }
        else if (index == 9)
        { 
            return "-1";
            // one less time next turn
        }
        return "";
    }

    /// <summary>
    /// Time cost shown on each card; Productive Week gets an empty cost, and Time Pressure (9) has
    /// no branch so it also falls through to the empty string.
    /// </summary>
    public string returnCost(int index)
    {
        if (index == 1)
        {
            return "1";
            // damage
        }
        else if (index == 2)
        {
            return "1";
            //defend
        }
        else if (index == 3)
        {
            return "2";
            //heal
        }
        else if (index == 4)
        {
            return "1";
            // Make 2 up time next turn
        }
        else if (index == 5)
        {
            return "";
            // reroll
        }
        else if (index == 6)
        {
            return "2";
            // heal and def
        }
        else if (index == 7)
        {
            return "2";
            // bigger dmae
        }
        else if (index == 8)
        {
            return "1";
            // discard 1 card
        }
        // Covers index 9 and anything outside 1 to 8.
        return "";
    }

    /// <summary>
    /// Effect icon for each card index.
    /// </summary>
    public Sprite returnSprite(int index)
    {
        if (index == 1)
        {
            return Damage;
            // damage
        }
        else if (index == 2)
        {
            return Defend;
            //defend
        }
        else if (index == 3)
        {
            return Heal;
            //heal
        }
        else if (index == 4)
        {
            return TimeNextTurn;
            // Make 2 up time next turn
        }
        else if (index == 5)
        {
            return Reroll;
            // reroll
        }
        else if (index == 6)
        {
            return HealDef;
            // heal and def
        }
        else if (index == 7)
        {
            // Work Frenzy reuses the Damage icon; its larger value appears only through
            // ReturnEffectValue.
            return Damage;
            // bigger dmae
        }
        else if (index == 8)
        {
            return Discard;
            // discard 1 card
        }
        else if (index == 9)
        {
            return DebuffTime;
            // one less time next turn
        }
        // Unknown indexes get the Damage icon.
        return Damage;
        
    }

    /// <summary>
    /// Picks the card background: the debuff base for Time Pressure, the no-time base for
    /// Productive Week, the plain sticky note for everything else.
    /// </summary>
    public Sprite returnBase(int index)
    {
        if (index == 9)
        {
           return DebuffNote;
        }
        else if(index == 5)
        {
            return NoteNoTime;
        }

        return Stickynote;
    }

    #region spiriteUpdate

    
        
        /// <summary>
        /// Shows the damaged portfolio sprite for half a second of scaled time, then idle; started
        /// once per task spawn.
        /// </summary>
        public IEnumerator portfoliospawn()
    {
        Portfolio.GetComponent<Image>().sprite = portfolioDamaged;
        yield return new WaitForSeconds(.5f);
        Portfolio.GetComponent<Image>().sprite = portfolioIdle;
    }

    /// <summary>
    /// Plays the defeat sprite, waits one second, reactivates the overworld Player and loads "Level
    /// 2"; started once thanks to PortfolioAlive.
    /// </summary>
    public IEnumerator portfolioDie()
    {
        Portfolio.GetComponent<Image>().sprite = PortfolioDead;
        
        yield return new WaitForSeconds(1f);
        // The Player is made active before the load, matching the loss path in CheckWinLose.
        Player.SetActive(true);
        SceneManager.LoadScene("Level 2");
    }

    /// <summary>
    /// Flashes the attack sprite on the given task for 0.2 seconds; portfolioAttack passes
    /// whichever task struck the player.
    /// </summary>
    public IEnumerator taskhit(GameObject task)
    {
        task.GetComponent<Image>().sprite = taskAttack;

        yield return new WaitForSeconds(.2f);
        task.GetComponent<Image>().sprite = taskIdle;
    }

    /// <summary>
    /// Flashes the player's attack sprite for 0.2 seconds, then idle.
    /// </summary>
    public IEnumerator playerDamageAnything()
    {
        BattlePlayer.GetComponent<Image>().sprite = playerAttack;
        yield return new WaitForSeconds(.2f);
        BattlePlayer.GetComponent<Image>().sprite = playerIdle;
    }

    /// <summary>
    /// Checked every frame from Update; a true attackAnimation flag plays the SFX source once and
    /// starts playerDamageAnything.
    /// </summary>
    public void checkAttack()
    {
        if (attackAnimation == true)
        {
            // The flag is cleared before the effects start, so one request gives one sound and one
            // animation even though this runs every frame.
            attackAnimation = false;
            SFX.Play();
             StartCoroutine(playerDamageAnything());
            
        }
    }
    #endregion
}
