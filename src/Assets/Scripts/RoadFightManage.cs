/*
 * Runs a turn-based card battle whose numbers live in the text of child TextMeshPro labels named
 * "health", "defence" and "time" under BattlePlayer, Road and Ordeal, and the methods read and
 * write those labels instead of fields. Start copies the card counts from the PlayerController on
 * the object tagged Player and deals the first hand. Update then polls every frame: it resolves an
 * enemy turn when EnemyTurn is raised, checks for a win or loss, and redraws the health bars, the
 * deck counter, the end-turn glow and the time pips from the labels. randomCard and drawCards
 * share CardsPlayed and the per-type Used counters, which track which copies have been dealt since
 * the last reshuffle. Public flags such as EnemyTurn, attackAnimation and RoadDamageAnimation are
 * read here as requests and cleared once handled.
 */
using JetBrains.Annotations;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RoadFightManage : MonoBehaviour
{
    /// <summary>
    /// Copied into UseAtk at the start of each player turn and then set back to true. randomCard
    /// clears it when it deals an Isolation card, so that card takes effect at the following turn
    /// change.
    /// </summary>
    public bool useAtkNextTurn = true;
    public bool useDefNextTurn = true;
    public bool UseDef = true;
    public bool UseAtk = true;
    private GameObject Player;
    public GameObject BattlePlayer;
    public GameObject Card1, Card2, Card3, Card4;
    /// <summary>
    /// Card face and background sprites, picked per card type by returnSprite and returnBase.
    /// </summary>
    public Sprite Stickynote, StickynoteHover, DebuffNote, Heal, Damage, Defend, DebuffTime, HealDef, TimeNextTurn, Reroll, Discard, NoteNoTime;
    private GameObject PlayerHealthBar;
    /// <summary>
    /// Full-size scales captured in Start. HealthBars multiplies each y by a health fraction, so
    /// the bars shrink vertically from these sizes.
    /// </summary>
    private Vector3 PlayerHealthScaleInitial;
    private GameObject RoadHealthBar;
    private Vector3 RoadHealthScaleInitial;
    private GameObject OrdealHealthBar;
    private Vector3 OrdealHealthScaleInitial;
    public GameObject DiscardPileNum;
    /// <summary>
    /// Cards dealt before the current hand, shown as the numerator of the deck counter. drawCards
    /// sets it from CardsPlayed before dealing, and a reshuffle puts it back to 0.
    /// </summary>
    public int runningCardsUsed = 0;
    public GameObject EndTurnButton;
    public Sprite EndTurn, EndTurnGlow;
    public AudioSource SFX;

    /// <summary>
    /// Request flag. checkAttack clears it and plays the Road hit sprite once.
    /// </summary>
    public bool RoadDamageAnimation = false;
    public Sprite playerIdle, playerAttack, RoadIdle, RoadDamaged, RoadSpawn, OrdealIdle, OrdealDamaged, OrdealDead;
    /// <summary>
    /// Request flag. checkAttack clears it, plays SFX and shows the player's attack pose once.
    /// </summary>
    public bool attackAnimation = false;
    public GameObject Road, Ordeal;
    /// <summary>
    /// Cleared when the Ordeal's health label reaches 0 and set again when RoadAttack respawns it.
    /// While it is false, an enemy turn neither deals damage nor heals the Road.
    /// </summary>
    private bool OrdealAlive = true;
    /// <summary>
    /// Guards the win handling in CheckWinLose so it runs once.
    /// </summary>
    private bool RoadAlive = true;
    /// <summary>
    /// Position in the Ordeal's three-turn cycle. At 1 and 2 it deals 7 damage; at 3 it heals the
    /// Road by 50 and returns to 1.
    /// </summary>
    private int OrdealCounter = 1;
    /// <summary>
    /// Counts enemy turns up to 3. On the third turn the Ordeal respawns at 15 health and both
    /// counters restart at 1.
    /// </summary>
    private int RoadCounter = 1;

    public bool EnemyTurn;
    /// <summary>
    /// Nine time pips. updateTime shows the first N of them when the time label reads N.
    /// </summary>
    public GameObject Time1, Time2, Time3, Time4, Time5, Time6, Time7, Time8, Time9;
    /// <summary>
    /// Time the player gets at the start of the next turn. EnemyTurnCheck writes it into the time
    /// label and then resets it to 3.
    /// </summary>
    public int nextTime = 3;

    //cards
    //motivation
    public int Motivation = 5;
    /// <summary>
    /// Each Used counter holds the number of copies of its type dealt since the last reshuffle.
    /// randomCard stops dealing a type once its counter equals the matching count.
    /// </summary>
    private int MotivationUsed = 0;

    //study
    public int Study = 5;
    private int StudyUsed = 0;

    //hobby time
    public int HobbyTime = 2;
    private int HobbyTimeUsed = 0;

    //plan ahead
    public int PlanAhead = 0;
    private int PlanAheadUsed = 0;

    //productive week
    public int ProductiveWeek = 0;
    private int ProductiveWeekUsed = 0;

    //reassurance
    public int Reasssurance = 0;
    private int ReassuranceUsed = 0;

    //work frenzy
    public int WorkFrenzy = 0;
    private int WorkFrenzyUsed = 0;

    //support network 
    public int SupportNetwork = 0;
    private int SupportNetworkUsed = 0;

    //Isolation
    public int Isolation = 1;
    private int IsolationUsed = 0;

    /// <summary>
    /// Deck size, the sum of all nine counts. For example, counts of 5 Motivation, 5 Study, 2 Hobby
    /// Time and 1 Isolation, with the rest at 0, give 13.
    /// </summary>
    private int NumCards;
    /// <summary>
    /// Cards dealt since the last reshuffle. randomCard increments it on every successful draw.
    /// </summary>
    private int CardsPlayed;
    void Start()
    {
        // Forces normal time scale. The WaitForSeconds delays in the coroutines run on scaled
        // time, so at a scale of 0 they would never finish.
        UnityEngine.Time.timeScale = 1;
        // Needs an active object tagged Player that carries a PlayerController. Its counts are
        // copied as ints, so dealing cards here leaves the controller's values unchanged.
        Player = GameObject.FindGameObjectWithTag("Player");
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
        IsolationUsed = 0;
        runningCardsUsed = 0;


        // BattlePlayer, Road and Ordeal must each have a child named HealthIMG. Find returns null
        // otherwise, and .gameObject then throws.
        PlayerHealthBar = BattlePlayer.transform.Find("HealthIMG").gameObject;
        RoadHealthBar = Road.transform.Find("HealthIMG").gameObject;
        OrdealHealthBar = Ordeal.transform.Find("HealthIMG").gameObject;

        OrdealHealthScaleInitial = OrdealHealthBar.GetComponent<RectTransform>().localScale;

        PlayerHealthScaleInitial = PlayerHealthBar.GetComponent<RectTransform>().localScale;
        RoadHealthScaleInitial = RoadHealthBar.GetComponent<RectTransform>().localScale;

        nextTime = 3;

        // Must be computed after the counts are copied, because drawCards and randomCard compare
        // CardsPlayed against it.
        NumCards = Motivation + Study + HobbyTime + PlanAhead + ProductiveWeek + Reasssurance + WorkFrenzy + SupportNetwork + Isolation;
        drawCards();
    }

    // Update is called once per frame
    void Update()
    {
        // The enemy turn resolves before CheckWinLose, so damage from that turn is judged in the
        // same frame. The display methods run afterwards and show the updated labels.
        EnemyTurnCheck();
        CheckWinLose();
        HealthBars();
        DiscardPileText();
        CheckEndTurn();
        checkAttack();
        updateTime();


    }
    /// <summary>
    /// Shows as many pips as the time label's value, so "3" shows Time1 to Time3. Any text other
    /// than "0" to "8" falls to the last branch and shows all nine, which caps the display at nine.
    /// </summary>
    void updateTime()
    {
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
        }
        else if (BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text == "1")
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
    /// The end-turn button glows once the player has no time left.
    /// </summary>
    void CheckEndTurn()
    {
        if (BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text == "0")
        {
            EndTurnButton.GetComponent<Image>().sprite = EndTurnGlow;
        }
        else
        {
            EndTurnButton.GetComponent<Image>().sprite = EndTurn;
        }
    }
    /// <summary>
    /// With a 13-card deck the counter reads 0/13 for the first hand, 4/13 for the second and 8/13
    /// for the third. A fourth hand would need four of the one card left, so a reshuffle returns it
    /// to 0/13.
    /// </summary>
    void DiscardPileText() {
        DiscardPileNum.transform.Find("DiscardText").GetComponent<TextMeshProUGUI>().text = (runningCardsUsed.ToString() + "/" + NumCards.ToString());
    }


    /// <summary>
    /// Scales each bar's height by its label over a fixed maximum: 100 for the player and the Road,
    /// 15 for the Ordeal. Road health 40 with an initial y of 2 gives 2 * 40 / 100 = 0.8. The
    /// product is a float, so the division is not truncated. int.Parse throws if a label holds
    /// non-numeric text.
    /// </summary>
    void HealthBars() {
        PlayerHealthBar.GetComponent<RectTransform>().localScale = new Vector3(PlayerHealthScaleInitial.x, (PlayerHealthScaleInitial.y * int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) / 100), PlayerHealthScaleInitial.z);
        RoadHealthBar.GetComponent<RectTransform>().localScale = new Vector3(RoadHealthScaleInitial.x, (RoadHealthScaleInitial.y * int.Parse(Road.transform.Find("health").GetComponent<TextMeshProUGUI>().text) / 100), RoadHealthScaleInitial.z);
        OrdealHealthBar.GetComponent<RectTransform>().localScale = new Vector3(OrdealHealthScaleInitial.x, (OrdealHealthScaleInitial.y * int.Parse(Ordeal.transform.Find("health").GetComponent<TextMeshProUGUI>().text) / 15), OrdealHealthScaleInitial.z);

        // The defence number and icon are hidden at 0 and shown otherwise. The Ordeal has no
        // defence display here.
        if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) == 0)
        {
            BattlePlayer.transform.Find("defence").gameObject.SetActive(false);
            BattlePlayer.transform.Find("DefenceIMG").gameObject.SetActive(false);

        }
        else
        {
            BattlePlayer.transform.Find("defence").gameObject.SetActive(true);
            BattlePlayer.transform.Find("DefenceIMG").gameObject.SetActive(true);

        }

        if (int.Parse(Road.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) == 0)
        {
            Road.transform.Find("defence").gameObject.SetActive(false);
            Road.transform.Find("DefenceIMG").gameObject.SetActive(false);

        }
        else
        {
            Road.transform.Find("defence").gameObject.SetActive(true);
            Road.transform.Find("DefenceIMG").gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Runs one enemy turn per raise of EnemyTurn, and clears the flag straight away so the next
    /// frame does not repeat the turn.
    /// </summary>
    void EnemyTurnCheck()
    {
        if (EnemyTurn)
        {
            // RoadAttack runs before defence is reset below, so the block gained during the
            // player's turn absorbs this attack first.
            RoadAttack();
            EnemyTurn = false;
            // reset time for the new turn
            BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text = nextTime.ToString();
            // The next turn's allowance goes back to 3 unless something raises nextTime again
            // during the turn.
            nextTime = 3;
            // Both branches make UseAtk equal this turn's useAtkNextTurn and rearm it to true.
            // Rearming before drawCards matters: an Isolation card dealt into the new hand sets it
            // false again for the turn after.
            if (!useAtkNextTurn)
            {
                UseAtk = false;
                useAtkNextTurn = true;
            }
            else {
                UseAtk = true;
                useAtkNextTurn = true;
            }
            drawCards();
            //set defense back to 0 
            BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
        }
    }
    /// <summary>
    /// Resolves the Ordeal's action, then sets its intent icon to the next action, so the icon
    /// shown matches what the following call does. While the Ordeal is alive, counter 1 attacks and
    /// shows attack, counter 2 attacks and shows heal 50, and counter 3 heals and shows attack. The
    /// Road deals no damage itself.
    /// </summary>
    void RoadAttack()
    {
        if (OrdealAlive)
        {
            //if ordeal will heal
            if (OrdealCounter == 3)
            {
                OrdealCounter = 1;
                //change health text
                Road.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(Road.transform.Find("health").GetComponent<TextMeshProUGUI>().text) + 50).ToString();
                // The heal is capped: a Road at 70 becomes 120 and is clamped to 100.
                if (int.Parse(Road.transform.Find("health").GetComponent<TextMeshProUGUI>().text) > 100)
                {
                    Road.transform.Find("health").GetComponent<TextMeshProUGUI>().text = "100";
                }

                Ordeal.transform.Find("AtkIMG").gameObject.SetActive(true);
                Ordeal.transform.Find("attack").gameObject.SetActive(true);

                Ordeal.transform.Find("attack").GetComponent<TextMeshProUGUI>().text = "7";

                Ordeal.transform.Find("HealIMG").gameObject.SetActive(false);
                Ordeal.transform.Find("heal").gameObject.SetActive(false);


                Ordeal.GetComponent<Image>().sprite = OrdealIdle;

            }
            else
            {
                //change attack
                BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) - 7).ToString();
                // Damage goes to defence first, and a negative remainder spills into health.
                // Defence 3 becomes -4, so health drops by 4 and defence is set to 0.
                if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) < 0)
                {
                    BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) + int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text)).ToString();
                    BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
                }


                // Counters 1 and 2 both attacked above. These blocks only set the intent shown for
                // the next call.
                if (OrdealCounter == 1)
                {
                    Ordeal.transform.Find("HealIMG").gameObject.SetActive(false);
                    Ordeal.transform.Find("heal").gameObject.SetActive(false);

                    Ordeal.transform.Find("AtkIMG").gameObject.SetActive(true);
                    Ordeal.transform.Find("attack").gameObject.SetActive(true);

                    Ordeal.transform.Find("attack").GetComponent<TextMeshProUGUI>().text = "7";

                    Ordeal.GetComponent<Image>().sprite = OrdealIdle;

                }
                if (OrdealCounter == 2)
                {
                    Ordeal.transform.Find("AtkIMG").gameObject.SetActive(false);
                    Ordeal.transform.Find("attack").gameObject.SetActive(false);
                    Ordeal.transform.Find("HealIMG").gameObject.SetActive(true);
                    Ordeal.transform.Find("heal").gameObject.SetActive(true);

                    Ordeal.transform.Find("heal").GetComponent<TextMeshProUGUI>().text = "50";
                    Ordeal.GetComponent<Image>().sprite = OrdealDamaged;
                }
                OrdealCounter += 1;
            }
        }

        // RoadCounter advances every enemy turn whether or not the Ordeal is alive. The Ordeal
        // therefore returns at 15 health every third turn, even if it was never killed.
        if (RoadCounter == 3)
        {
            Ordeal.transform.Find("health").gameObject.GetComponent<TextMeshProUGUI>().text = "15";
            Ordeal.transform.Find("HealIMG").gameObject.SetActive(false);
            Ordeal.transform.Find("heal").gameObject.SetActive(false);

            Ordeal.transform.Find("AtkIMG").gameObject.SetActive(true);
            Ordeal.transform.Find("attack").gameObject.SetActive(true);

            Ordeal.transform.Find("attack").GetComponent<TextMeshProUGUI>().text = "7";

            // Setting this true before the OrdealDie wait ends stops a pending OrdealDie from
            // hiding the respawned Ordeal.
            OrdealAlive = true;
            Ordeal.gameObject.SetActive(true);
            StartCoroutine(RoadAttackAnimation());
            OrdealCounter = 1;
            RoadCounter = 1;
        }
        else
        {
            RoadCounter++;
            
        }
    }
    /// <summary>
    /// Reads the health labels every frame. Before either outcome leaves the battle, the Player
    /// object is reactivated; on a win, its PlayerController also receives the battle health.
    /// </summary>
    void CheckWinLose()
    {
        // check if player wins
        if (int.Parse(Road.transform.Find("health").GetComponent<TextMeshProUGUI>().text) <= 0 && RoadAlive)
        {
            // Without this flag, every frame with Road health at 0 would start another
            // RoadDeathAnimation before the scene loads one second later.
            RoadAlive = false;
            Road.transform.Find("health").GetComponent<TextMeshProUGUI>().text = "0";
            Player.SetActive(true);
            Player.GetComponent<PlayerController>().Health = int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text);
            StartCoroutine(RoadDeathAnimation());

        }
        //checkOrdealDeath
        if (int.Parse(Ordeal.transform.Find("health").GetComponent<TextMeshProUGUI>().text) <= 0)
        {
            // This check has no once-only flag. While the Ordeal's health label stays at 0 or
            // below, a new OrdealDie starts every frame until RoadAttack sets the label back to
            // "15".
            OrdealAlive = false;
            StartCoroutine(OrdealDie());
          
        }

        //check if player losses
        if (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) <= 0)
        {
            // Clamps the label to 0 and loads "Level 3" at once, with no delay.
            BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = "0";
            Player.SetActive(true);
            SceneManager.LoadScene("Level 3");
        }
    }
    /// <summary>
    /// Deals a hand of four from the undealt cards, or reshuffles first when fewer than four
    /// remain, dropping the leftovers. With 13 cards and 8 dealt, 5 remain and a hand is dealt.
    /// With 12 dealt, only 1 remains, so every Used counter and CardsPlayed reset and the call
    /// repeats on the full deck. NumCards must be at least 4 for that repeat to reach the dealing
    /// branch.
    /// </summary>
    void drawCards() 
    {
        
        if (NumCards - CardsPlayed >= 4)
        {
            // Set before any card is dealt, so the counter shows the cards used up before this
            // hand.
            runningCardsUsed = CardsPlayed;
            Card1.SetActive(true);
            Card2.SetActive(true);
            Card3.SetActive(true);
            Card4.SetActive(true);
            
            // Each slot calls randomCard once, and every call marks one copy as dealt. The four
            // slots therefore take four distinct copies, although their types can repeat.
            int randomCardSelect = randomCard();
            Card1.transform.Find("name").GetComponent<TextMeshProUGUI>().text = returnName(randomCardSelect);
            Card1.transform.Find("int").GetComponent<TextMeshProUGUI>().text = ReturnEffectValue(randomCardSelect).ToString();
            Card1.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = returnCost(randomCardSelect).ToString();
            Card1.transform.Find("EffectImage").GetComponent<Image>().sprite = returnSprite(randomCardSelect);
            Card1.transform.Find("BaseImage").GetComponent<Image>().sprite = returnBase(randomCardSelect);

            int randomCardSelect2 = randomCard();
            Card2.transform.Find("name").GetComponent<TextMeshProUGUI>().text = returnName(randomCardSelect2);
            Card2.transform.Find("int").GetComponent<TextMeshProUGUI>().text = ReturnEffectValue(randomCardSelect2).ToString();
            Card2.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = returnCost(randomCardSelect2).ToString();
            Card2.transform.Find("EffectImage").GetComponent<Image>().sprite = returnSprite(randomCardSelect2);
            Card2.transform.Find("BaseImage").GetComponent<Image>().sprite = returnBase(randomCardSelect2);

            int randomCardSelect3 = randomCard();
            Card3.transform.Find("name").GetComponent<TextMeshProUGUI>().text = returnName(randomCardSelect3);
            Card3.transform.Find("int").GetComponent<TextMeshProUGUI>().text = ReturnEffectValue(randomCardSelect3);
            Card3.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = returnCost(randomCardSelect3);
            Card3.transform.Find("EffectImage").GetComponent<Image>().sprite = returnSprite(randomCardSelect3);
            Card3.transform.Find("BaseImage").GetComponent<Image>().sprite = returnBase(randomCardSelect3);

            int randomCardSelect4 = randomCard();
            Card4.transform.Find("name").GetComponent<TextMeshProUGUI>().text = returnName(randomCardSelect4);
            Card4.transform.Find("int").GetComponent<TextMeshProUGUI>().text = ReturnEffectValue(randomCardSelect4).ToString();
            Card4.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = returnCost(randomCardSelect4).ToString();
            Card4.transform.Find("EffectImage").GetComponent<Image>().sprite = returnSprite(randomCardSelect4);
            Card4.transform.Find("BaseImage").GetComponent<Image>().sprite = returnBase(randomCardSelect4);
        }
        else
        {
            MotivationUsed = 0;
            StudyUsed = 0;
            HobbyTimeUsed = 0;
            PlanAheadUsed = 0;
            ProductiveWeekUsed = 0;
            ReassuranceUsed = 0;
            WorkFrenzyUsed = 0;
            SupportNetworkUsed = 0;
            IsolationUsed = 0;
            CardsPlayed = 0;
            runningCardsUsed = 0;
            drawCards();
        }
    }
    /// <summary>
    /// Rolls a type from 1 to 9 (Random.Range's int upper bound is exclusive). If the roll hits a
    /// type with copies left, it marks one copy as dealt and returns the index; otherwise it calls
    /// itself to roll again. For example, with Study at 5 and StudyUsed at 5, a roll of 2 is rolled
    /// again. Rolls are uniform over the types still available, not over copies, so a one-copy type
    /// comes up as often as a five-copy type until it runs out.
    /// </summary>
    public int randomCard() {
        // If all cards are used, reset used cards to have none be used, as drawCards does
        if (CardsPlayed >= NumCards)
        {
            MotivationUsed = 0;
            StudyUsed = 0;
            HobbyTimeUsed = 0;
            PlanAheadUsed = 0;
            ProductiveWeekUsed = 0;
            ReassuranceUsed = 0;
            WorkFrenzyUsed = 0;
            SupportNetworkUsed = 0;
            IsolationUsed = 0;
            CardsPlayed = 0;
            runningCardsUsed = 0;
        }
        int rn = Random.Range(1, 10);

        if (rn == 1 && Motivation > 0)
        {

            if (MotivationUsed != Motivation)
            {
                MotivationUsed++;
                CardsPlayed++;
                return rn;
            }

        }else if (rn == 2 && Study > 0)
        {
            if (StudyUsed != Study)
            {
                StudyUsed++;
                CardsPlayed++;
                return rn;
            }
        }else if (rn == 3 && HobbyTime > 0)
        {
            if (HobbyTimeUsed != HobbyTime)
            {
                HobbyTimeUsed++;
                CardsPlayed++;
                return rn;
            }
        }
        else if (rn == 4 && PlanAhead > 0)
        {
            if (PlanAheadUsed != PlanAhead)
            {
                PlanAheadUsed++;
                CardsPlayed++;
                return rn;
            }
        }
        else if (rn == 5 && ProductiveWeek > 0)
        {
            if (ProductiveWeekUsed != ProductiveWeek)
            {
                ProductiveWeekUsed++;
                CardsPlayed++;
                return rn;
            }
        }else if (rn == 7 && WorkFrenzy > 0)
        {
            if (WorkFrenzyUsed != WorkFrenzy)
            {
                WorkFrenzyUsed++;
                CardsPlayed++;
                return rn;
            }
        }
        else if (rn == 6 && Reasssurance > 0)
        {
            if (ReassuranceUsed != Reasssurance)
            {
                ReassuranceUsed++;
                CardsPlayed++;
                return rn;
            }
        }
        else if (rn == 8 && SupportNetwork > 0)
        {
            if (SupportNetworkUsed != SupportNetwork)
            {
                SupportNetworkUsed++;
                CardsPlayed++;
                return rn;
            }
        }else if (rn == 9 && Isolation > 0)
        {
            if (IsolationUsed != Isolation)
            {
                IsolationUsed++;
                CardsPlayed++;
                // The no-attack turn is queued as soon as Isolation is dealt into a hand.
                useAtkNextTurn = false;
                return rn;
            }
        }
        // Reached when the roll lands on an empty or fully dealt type. Since CardsPlayed is below
        // NumCards after the reset above, some type still has a copy left whenever NumCards is
        // above 0.
        return randomCard();

    }
    /// <summary>
    /// Maps an index from randomCard to a card title. Index 6 is shown as "Solace" although its
    /// count field is Reasssurance. Indexes outside 1 to 9 produce an "Index was:" text.
    /// </summary>
    public string returnName(int index) {

        if (index == 1) {
            return "Motivation";
        }else if (index == 2)
        {
            return "Study";
        }
        else if (index == 3)
        {
            return "Hobby Time";
        }else if (index == 4)
        {
            return "Plan Ahead";
        }else if (index == 5)
        {
            return "Productive Week";
        }else if (index == 6)
        {
            return "Solace";
        }else if (index == 7)
        {
            return "Work Frenzy";
        }else if (index == 8)
        {
            return "Support Network";
        }else if (index == 9)
        {
            return "Isolation";
        }
        return "Index was:" + index.ToString();
    }
    /// <summary>
    /// The number printed on the card. Types 5 and 8 show no number, and 9 shows "?". It is already
    /// text, so the ToString calls in drawCards leave it unchanged.
    /// </summary>
    public string ReturnEffectValue(int index)
    {

        if (index == 1)
        {
            return "5";
        }
        else if (index == 2)
        {
            return "5";
        }
        else if (index == 3)
        {
            return "10";
        }
        else if (index == 4)
        {
            return "2";
        }
        else if (index == 5)
        {
            return "";
        }
        else if (index == 6)
        {
            return "5  5";
        }
        else if (index == 7)
        {
            return "15";
        }
        else if (index == 8)
        {
            return "";
        }
        else if (index == 9)
        {
            return "?";
        }
        return "";
    }

    /// <summary>
    /// The cost printed on the card. Type 5 returns an empty string, and 9 falls through to the
    /// same empty string.
    /// </summary>
    public string returnCost(int index)
    {

        if (index == 1)
        {
            return "1";
        }
        else if (index == 2)
        {
            return "1";
        }
        else if (index == 3)
        {
            return "2";
        }
        else if (index == 4)
        {
            return "1";
        }
        else if (index == 5)
        {
            return "";
        }
        else if (index == 6)
        {
            return "2";
        }
        else if (index == 7)
        {
            return "2";
        }
        else if (index == 8)
        {
            return "1";
        }
        return "";
    }

    /// <summary>
    /// The effect icon. Types 1 and 7 share Damage, and 9 falls through to Damage as well.
    /// </summary>
    public Sprite returnSprite(int index)
    {

        if (index == 1)
        {
            return Damage;
        }
        else if (index == 2)
        {
            return Defend;
        }
        else if (index == 3)
        {
            return Heal;
        }
        else if (index == 4)
        {
            return TimeNextTurn;
        }
        else if (index == 5)
        {
            return Reroll;
        }
        else if (index == 6)
        {
            return HealDef;
        }
        else if (index == 7)
        {
            return Damage;
        }
        else if (index == 8)
        {
            return Discard;
        }
        return Damage;
    }

    /// <summary>
    /// The card background: Isolation gets DebuffNote, Productive Week gets NoteNoTime, and every
    /// other type gets Stickynote.
    /// </summary>
    public Sprite returnBase(int index)
    {
        if (index == 9)
        {
            return DebuffNote;
        }
        else if (index == 5)
        {
            return NoteNoTime;
        }
        return Stickynote;
    }
    /// <summary>
    /// Started from checkAttack. Shows the attack pose for 0.2 seconds, then returns to idle.
    /// </summary>
    public IEnumerator playerDamageAnything()
    {

        BattlePlayer.GetComponent<Image>().sprite = playerAttack;
        yield return new WaitForSeconds(0.2f);
        BattlePlayer.GetComponent<Image>().sprite = playerIdle;
       

    }

    /// <summary>
    /// Started by RoadAttack when the Ordeal respawns. Shows RoadSpawn on the Road for 0.4 seconds.
    /// </summary>
    public IEnumerator RoadAttackAnimation()
    {   
            Road.GetComponent<Image>().sprite = RoadSpawn;
            yield return new WaitForSeconds(0.4f);
            Road.GetComponent<Image>().sprite = RoadIdle;
   
    }

    /// <summary>
    /// Started from checkAttack when RoadDamageAnimation is raised. Shows the damaged sprite for
    /// 0.5 seconds.
    /// </summary>
    public IEnumerator RoadDamagedAnimation()
    {
            Road.GetComponent<Image>().sprite = RoadDamaged;
            yield return new WaitForSeconds(0.5f);
            Road.GetComponent<Image>().sprite = RoadIdle;

    }

    /// <summary>
    /// Shows OrdealDead and waits 0.4 seconds. It then hides the Ordeal only if no respawn has set
    /// OrdealAlive back to true in the meantime.
    /// </summary>
    public IEnumerator OrdealDie()
    {

        Ordeal.GetComponent<Image>().sprite = OrdealDead;
        yield return new WaitForSeconds(0.4f);
        //set ordeal off
        if (!OrdealAlive)
        {
            Ordeal.SetActive(false);
        }

    }

    /// <summary>
    /// Turns the two request flags into one-shot effects. Each flag is cleared before its coroutine
    /// starts, so a flag raised once plays once.
    /// </summary>
    public void checkAttack()
    {
        if (attackAnimation)
        {
            attackAnimation = false;
            SFX.Play();
            StartCoroutine(playerDamageAnything());
          
        }

        if (RoadDamageAnimation)
        {
            RoadDamageAnimation = false;
            StartCoroutine(RoadDamagedAnimation());

        }

    }

    /// <summary>
    /// Started once, guarded by RoadAlive. Waits one second of scaled time, then loads "Level 4".
    /// </summary>
    public IEnumerator RoadDeathAnimation() {
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("Level 4");


    }
}
