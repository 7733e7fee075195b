/*
 * Runs one card battle between the player and the WLA enemy. Start copies the deck counts from the
 * Player-tagged object's PlayerController and deals the first hand, and Update then polls every
 * frame for an enemy turn, a win or loss, and UI refreshes. Health, defence and remaining time
 * exist only as integer text in child TextMeshPro labels, so the code parses and rewrites those
 * strings. The public flags EnemyTurn and attackAnimation are read and cleared here, but nothing
 * in this class sets them to true. Cards are dealt four at a time from per-type counts without
 * replacement, and drawing The Unknown starts a two-turn enemy attack telegraph carried by
 * WLAAtkNext and WLAAtk.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class AheadFightManage : MonoBehaviour
{
    /// <summary>
    /// Found by tag in Start. It supplies the card counts and, on a win, receives the battle's
    /// final health.
    /// </summary>
    private GameObject Player;
    public GameObject BattlePlayer;
    public GameObject Card1;
    public GameObject Card2;
    public GameObject Card3;
    public GameObject Card4;
    public Sprite Stickynote, StickynoteHover, DebuffNote, Heal, Damage, Defend, DebuffTime, HealDef, TimeNextTurn, Reroll, Discard, NoteNoTime;
    private GameObject PlayerHealthBar;
    /// <summary>
    /// Bar scale at full health. HealthBars multiplies its y by the health fraction every frame.
    /// </summary>
    private Vector3 PlayerHealthScaleInitial;

    private GameObject WLAHealthBar;
    private Vector3 WLAHealthScaleInitial;
    public GameObject DiscardPileNum;

    /// <summary>
    /// Cards drawn since the last reshuffle, counted at the moment the current hand was dealt. It
    /// is the numerator of the discard counter.
    /// </summary>
    public int runningCardsUsed = 0;
    public GameObject EndTurnButton;
    public Sprite EndTurn;
    public Sprite EndTurnGlow;

    public AudioSource SFX;

    /// <summary>
    /// Drawing The Unknown sets WLAAtkNext. The next enemy turn turns it into WLAAtk, and the enemy
    /// turn after that lands the 15-point attack.
    /// </summary>
    private bool WLAAtkNext = false;
    private bool WLAAtk = false;
    /// <summary>
    /// useDefNextTurn is copied into UseDef at each enemy turn and then reset to true. A false
    /// value, set by drawing The Unknown, therefore disables defence for exactly the hand after the
    /// one that contained it.
    /// </summary>
    public bool useAtkNextTurn = true;
    public bool useDefNextTurn = true;


    public bool UseDef = true; //bool determining whether def actually does anything
    public bool UseAtk = true; //bool determining whether atk actually does anything

    public Sprite playerIdle, playerAttack, WLAIdle, WLAEyes, WLAHand, WLADead;
    public bool attackAnimation = false; //make sure to check this to access attack animation


    public GameObject WLA;
    /// <summary>
    /// Guards CheckWinLose so the win path, including the death coroutine, runs only once.
    /// </summary>
    private bool WLAAlive = true;
    public bool EnemyTurn;

    /// <summary>
    /// Nine pips for the player's remaining time. updateTime turns on the first n of them for a
    /// time of n.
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
    /// Time written to the player's label when an enemy turn ends. It goes back to 3 right after it
    /// is applied.
    /// </summary>
    public int nextTime = 3;


    /// <summary>
    /// Per-type card counts. Start overwrites all of them except TheUnknown from PlayerController,
    /// and each matching *Used field counts the copies of that type drawn since the last reshuffle.
    /// </summary>
    public int Motivation = 5;
    private int MotivationUsed;

    public int Study = 5;
    private int StudyUsed;

    public int HobbyTime = 2;
    private int HobbyTimeUsed;

    public int PlanAhead = 0;
    private int PlanAheadUsed;

    public int ProductiveWeek = 0;
    private int ProductiveWeekUsed;

    public int Reasssurance = 0;
    private int ReassuranceUsed;

    public int WorkFrenzy = 0;
    private int WorkFrenzyUsed;

    public int SupportNetwork = 0;
    private int SupportNetworkUsed;

    /// <summary>
    /// Not read from PlayerController, so the deck holds this field's value of The Unknown copies
    /// (1 unless set in the Inspector).
    /// </summary>
    public int TheUnknown = 1;
    private int TheUnknownUsed;

    /// <summary>
    /// NumCards is the total deck size, summed once in Start. CardsPlayed counts cards drawn since
    /// the last reshuffle.
    /// </summary>
    private int NumCards;
    private int CardsPlayed;

    
   


    void Start()
    {
        // The coroutines use WaitForSeconds, which runs on scaled time, so a timeScale of 0 would
        // freeze the animations and the delayed scene load.
        Time.timeScale = 1f;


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

        TheUnknownUsed = 0;

        runningCardsUsed = 0;

        // Each side needs children named HealthIMG, health, defence and DefenceIMG. If one is
        // missing, this line or the per-frame lookups throw.
        PlayerHealthBar = BattlePlayer.transform.Find("HealthIMG").gameObject;
        WLAHealthBar = WLA.transform.Find("HealthIMG").gameObject;

        PlayerHealthScaleInitial = PlayerHealthBar.GetComponent<RectTransform>().localScale;
        WLAHealthScaleInitial = WLAHealthBar.GetComponent<RectTransform>().localScale;

        nextTime = 3;

        // Example: if PlayerController supplies 5, 5 and 2 for the first three counts and 0 for
        // the rest, then with TheUnknown at 1, NumCards is 13.
        NumCards = Motivation + Study + HobbyTime + PlanAhead + ProductiveWeek + Reasssurance + WorkFrenzy + SupportNetwork + TheUnknown;

        // Deals the opening hand. A The Unknown drawn here arms the telegraph before the first
        // enemy turn.
        drawCards();
    }
// Update is called once per frame
    void Update()
    {
        // The enemy turn resolves first, so the win/lose check and the UI refresh in the same
        // frame already see its results.
        EnemyTurnCheck();

        CheckWinLose();

        HealthBars();
        DiscardPileText();

        CheckEndTurn();
        checkAttack();
        updateTime();
}

    /// <summary>
    /// For a time label of "0" to "8", shows that many pips; any other text, including "9" or more,
    /// lights all nine. The test compares strings, so a label such as "03" also lights all nine.
    /// </summary>
    private void updateTime()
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
        } else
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
    /// The button uses the glowing sprite only while the time label reads exactly "0".
    /// </summary>
    private void CheckEndTurn()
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

    private void DiscardPileText()
    {
        // Example: with 13 cards in the deck and 8 drawn before the current hand, this shows
        // "8/13".
        DiscardPileNum.transform.Find("DiscardText").GetComponent<TextMeshProUGUI>().text = runningCardsUsed.ToString() + "/" + NumCards.ToString();
    }
    private void HealthBars()
    {
        // The arithmetic is done in float, so the bar is not truncated: player health 50 gives
        // half the initial height. Full health is taken as 100 for the player and 150 for the
        // enemy, and values above those stretch the bar past its initial size.
        PlayerHealthBar.GetComponent<RectTransform>().localScale = new Vector3(PlayerHealthScaleInitial.x, PlayerHealthScaleInitial.y * int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) / 100, PlayerHealthScaleInitial.z);

        WLAHealthBar.GetComponent<RectTransform>().localScale = new Vector3(WLAHealthScaleInitial.x, WLAHealthScaleInitial.y * int.Parse(WLA.transform.Find("health").GetComponent<TextMeshProUGUI>().text) / 150, WLAHealthScaleInitial.z);

        // A defence of 0 hides both the number and its icon. int.Parse throws if the label holds
        // anything but an integer.
        if(int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) == 0)
        {
            BattlePlayer.transform.Find("defence").gameObject.SetActive(false);
            BattlePlayer.transform.Find("DefenceIMG").gameObject.SetActive(false);
        } else
        {
            BattlePlayer.transform.Find("defence").gameObject.SetActive(true);
            BattlePlayer.transform.Find("DefenceIMG").gameObject.SetActive(true);
        }
        if (int.Parse(WLA.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) == 0)
        {
            WLA.transform.Find("defence").gameObject.SetActive(false);
            WLA.transform.Find("DefenceIMG").gameObject.SetActive(false);
        }
        else
        {
            WLA.transform.Find("defence").gameObject.SetActive(true);
            WLA.transform.Find("DefenceIMG").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Acts once per true EnemyTurn and clears the flag, so one request gives exactly one enemy
    /// action and one new hand.
    /// </summary>
    private void EnemyTurnCheck()
    {
        if(EnemyTurn)
        {
            // The attack meets the defence the player built this turn, before that defence is
            // cleared at the end of this block.
            WLAAttack();
            EnemyTurn = false;
            // Example: if nothing raised nextTime this turn, the player starts the new turn with 3
            // time.
            BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text = nextTime.ToString();
            nextTime = 3;
            // Both branches reset useDefNextTurn to true. They differ only in whether the coming
            // hand has UseDef false.
            if(!useDefNextTurn)
            {
                UseDef = false;
                useDefNextTurn = true;
            } else
            {
                UseDef = true;
                useDefNextTurn = true;
            }
            // Drawn after useDefNextTurn has been reset, so a The Unknown in this new hand sets it
            // false for the following hand rather than this one.
            drawCards();
            BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
        }
    }
    /// <summary>
    /// Checks WLAAtk before WLAAtkNext, so a telegraph converts on one enemy turn and lands on the
    /// next, never both in the same turn. The enemy's defence is 5 when idle or just after
    /// attacking, and 0 while its eyes are open.
    /// </summary>
    private void WLAAttack()
    {
    if(WLAAtk)
        {
            WLAAtk = false;
            // Damage comes off defence first, and any excess leaves defence negative, which is
            // then added to health. Example: defence 5 and health 60 give defence -10, then health
            // 50 and defence 0.
            BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) - 15).ToString();
            if(int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) < 0)
            {
                BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) + int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text)).ToString();
                BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
            }
            StartCoroutine(WLAAttackAnimation());
            WLA.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "5";
        }
    if(WLAAtkNext)
        {
            StartCoroutine(OpenEyesAnimation());
            WLAAtk = true;
            WLAAtkNext = false;

            // If an attack just landed and another telegraph was already armed, this replaces the
            // 5 set above.
            WLA.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
        }
    if(!WLAAtk && !WLAAtkNext)
        {
            WLA.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "5";
        }
    }

    /// <summary>
    /// If both health values reach 0 or less in the same frame, the loss branch loads its scene at
    /// once, while the win branch has only started its one-second coroutine.
    /// </summary>
    private void CheckWinLose()
    {
        if (int.Parse(WLA.transform.Find("health").GetComponent<TextMeshProUGUI>().text) <= 0 && WLAAlive)
        {
            WLAAlive = false;
            // Only the win path writes the battle health back to PlayerController. Both paths
            // reactivate the Player object.
            Player.GetComponent<PlayerController>().Health = int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text);
            Player.SetActive(true);
            StartCoroutine(WLADeathAnimation());
        }
        if (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) <= 0)
        {
            // Clamps the label so negative health is never shown.
            BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = "0";
            Player.SetActive(true);
            SceneManager.LoadScene("Level 2");
        }
    }



    /// <summary>
    /// Deals four cards only when at least four undrawn cards remain. Otherwise it clears every
    /// used count and calls itself again, so leftover cards are dropped, not carried over. Example
    /// with 13 cards: hands dealt at CardsPlayed 0, 4 and 8 leave 1 card, so the fourth hand
    /// reshuffles and starts from 0.
    /// </summary>
    private void drawCards()
    {
        if (NumCards - CardsPlayed >= 4)
        {        
        // Recorded before the four draws, so the counter shows the cards drawn before this hand.
        runningCardsUsed = CardsPlayed;
        Card1.SetActive(true);
        Card2.SetActive(true);
        Card3.SetActive(true);
        Card4.SetActive(true);
            
        // Each randomCard call uses up one copy and raises CardsPlayed. The same index sets the
        // name, effect, cost, icon and base sprite.
        int idx1 = randomCard();
        Card1.transform.Find("name").GetComponent<TextMeshProUGUI>().text = returnName(idx1);
        Card1.transform.Find("int").GetComponent<TextMeshProUGUI>().text = ReturnEffectValue(idx1).ToString();
        Card1.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = returnCost(idx1).ToString();
            Card1.transform.Find("EffectImage").GetComponent<Image>().sprite = returnSprite(idx1);
            Card1.transform.Find("BaseImage").GetComponent<Image>().sprite = returnBase(idx1);


        int idx2 = randomCard();
        Card2.transform.Find("name").GetComponent<TextMeshProUGUI>().text = returnName(idx2);
        Card2.transform.Find("int").GetComponent<TextMeshProUGUI>().text = ReturnEffectValue(idx2).ToString();
        Card2.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = returnCost(idx2).ToString();
            Card2.transform.Find("EffectImage").GetComponent<Image>().sprite = returnSprite(idx2);
            Card2.transform.Find("BaseImage").GetComponent<Image>().sprite = returnBase(idx2);

        int idx3 = randomCard();
        Card3.transform.Find("name").GetComponent<TextMeshProUGUI>().text = returnName(idx3);
        Card3.transform.Find("int").GetComponent<TextMeshProUGUI>().text = ReturnEffectValue(idx3).ToString();
        Card3.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = returnCost(idx3).ToString();
            Card3.transform.Find("EffectImage").GetComponent<Image>().sprite = returnSprite(idx3);
            Card3.transform.Find("BaseImage").GetComponent<Image>().sprite = returnBase(idx3);

        int idx4 = randomCard();
        Card4.transform.Find("name").GetComponent<TextMeshProUGUI>().text = returnName(idx4);
        Card4.transform.Find("int").GetComponent<TextMeshProUGUI>().text = ReturnEffectValue(idx4).ToString();
        Card4.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = returnCost(idx4).ToString();
            Card4.transform.Find("EffectImage").GetComponent<Image>().sprite = returnSprite(idx4);
            Card4.transform.Find("BaseImage").GetComponent<Image>().sprite = returnBase(idx4);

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
            TheUnknownUsed = 0;
            CardsPlayed = 0;
            runningCardsUsed = 0;
            drawCards();
        }
    }



   /// <summary>
   /// Picks a type and, if it has no copies left, retries by recursion. The pick is therefore
   /// uniform over the types that still have copies, not over the remaining cards.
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
            TheUnknownUsed = 0;
            CardsPlayed = 0;
            runningCardsUsed = 0;
        }
        // Random.Range with int arguments excludes the upper bound, so R runs from 1 to 9.
        int R = Random.Range(1, 10);
        if(R == 1)
        {
            if(Motivation > 0 && MotivationUsed != Motivation)
            {
                MotivationUsed++;
                CardsPlayed++;
                return R;
            }
            else
            {
                return randomCard();
            }
        }
        else if (R == 2)
        {
            if (Study > 0 && StudyUsed != Study)
            {
                StudyUsed++;
                CardsPlayed++;
                return R;
            }
            else
            {
                return randomCard();
            }
        }
        else if (R == 3)
        {
                if (HobbyTime > 0 && HobbyTimeUsed != HobbyTime)
                {
                    HobbyTimeUsed++;
                    CardsPlayed++;
                    return R;
                }
                else
                {
                    return randomCard();
                }
            }
        else if (R == 4)
        {
                if (PlanAhead > 0 && PlanAheadUsed != PlanAhead)
                {
                    PlanAheadUsed++;
                    CardsPlayed++;
                    return R;
                }
                else
                {
                    return randomCard();
                }
            }
        else if (R == 5)
        {
            if (ProductiveWeek > 0 && ProductiveWeekUsed != ProductiveWeek)
                {
                    ProductiveWeekUsed++;
                    CardsPlayed++;
                    return R;
                }
                else
                {
                    return randomCard();
                }
            }
        else if (R == 7)
        {
            if (WorkFrenzy > 0 && WorkFrenzyUsed != WorkFrenzy)
                {
                    WorkFrenzyUsed++;
                    CardsPlayed++;
                    return R;
                }
                else
                {
                    return randomCard();
                }
            }
        else if (R == 6)
        {
            if (Reasssurance > 0 && ReassuranceUsed != Reasssurance)
                {
                    ReassuranceUsed++;
                    CardsPlayed++;
                    return R;
                }
                else
                {
                    return randomCard();
                }
            }
        else if (R == 8)
        {
            if (SupportNetwork > 0 && SupportNetworkUsed != SupportNetwork)
                {
                    SupportNetworkUsed++;
                    CardsPlayed++;
                    return R;
                }
                else
                {
                    return randomCard();
                }
            }
        else if (R == 9)
        {
            if (TheUnknown > 0 && TheUnknownUsed != TheUnknown)
                {
                    TheUnknownUsed++;
                    CardsPlayed++;
                    // The Unknown takes effect when drawn, not when played. It arms the enemy
                    // telegraph, schedules the eyes sprite and removes defence from the next hand.
                    useDefNextTurn = false;
                    StartCoroutine(OpenEyesAnimation());
                    WLAAtkNext = true;
                    return R;
                }
                else
                {
                    return randomCard();
                }
            }
            return randomCard();
    }
 

    
    /// <summary>
    /// Maps a type index from randomCard to a display name, with type 6 shown as "Solace". Any
    /// other index gives a text containing the number.
    /// </summary>
    public string returnName(int index)
    {
        if(index == 1)
        {
            return "Motivation";
        } else if(index == 2)
        {
            return "Study";
        } else if(index == 3)
        {
            return "Hobby Time";
        } else if (index == 4)
        {
            return "Plan Ahead";
        } else if (index == 5)
        {
            return "Productive Week";
        } else if (index == 6)
        {
            return "Solace";
        } else if (index == 7)
        {
            return "Work Frenzy";
        } else if (index == 8)
        {
            return "Support Network";
        } else if (index == 9)
        {
            return "The Unknown";
        } else
        return "Index was:" + index;
    }
    /// <summary>
    /// Returns text, not a number: types 5 and 8 show no value, type 6 shows two numbers, and type
    /// 9 shows "?". The ToString call in drawCards leaves the text unchanged.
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
        else if(index == 5)
        {
            return "";
        }
        else if(index == 6)
        {
            return "5  5";
        }
        else if(index == 7)
        {
            return "15";
        } else if(index == 8)
        {
            return "";
        } else if (index == 9)
        {
            return "?";
        }
        return "";
    }
    /// <summary>
    /// Types 5 and 9, and any unlisted index, show no cost.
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
        } else if(index == 6)
        {
            return "2";
        } else if (index == 7)
        {
            return "2";
        } else if (index == 8)
        {
            return "1";
        }
        return "";
    }
    /// <summary>
    /// Picks the effect icon. The Unknown reuses the Defend icon, and unlisted indices fall back to
    /// Damage.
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
        else if (index == 9)
        {
            return Defend;
        }
        return Damage;
    }
    /// <summary>
    /// The Unknown gets the debuff note, type 5 the no-time note, and every other index the plain
    /// sticky note.
    /// </summary>
    public Sprite returnBase(int index)
    {
        if (index == 9)
        {
            return DebuffNote;
        } else if(index == 5)
        {
            return NoteNoTime;
        } 
        return Stickynote;
    }

    /// <summary>
    /// Shows the attack pose for 0.2 seconds.
    /// </summary>
    public IEnumerator playerDamageAnything()
    {
        BattlePlayer.GetComponent<Image>().sprite = playerAttack;
        yield return new WaitForSeconds(0.2f);
        BattlePlayer.GetComponent<Image>().sprite = playerIdle;

    }
    /// <summary>
    /// After 0.4 seconds, chooses the resting sprite from the flags at that moment. If a new
    /// telegraph was armed in the meantime, the eyes stay open.
    /// </summary>
    public IEnumerator WLAAttackAnimation()
    {
        WLA.GetComponent<Image>().sprite = WLAHand;
        yield return new WaitForSeconds(.4f);
        if(!WLAAtk && !WLAAtkNext)
        {
            WLA.GetComponent<Image>().sprite = WLAIdle;
        } 
        else
        {
            WLA.GetComponent<Image>().sprite = WLAEyes;
        }
    }
    /// <summary>
    /// The 0.5-second delay lets the eyes land after WLAAttackAnimation's 0.4-second hand pose when
    /// both start in the same enemy turn.
    /// </summary>
    public IEnumerator OpenEyesAnimation()
    {
        yield return new WaitForSeconds(.5f);
        WLA.GetComponent<Image>().sprite = WLAEyes;
    }

    public void checkAttack()
    {
        // Clearing the flag first keeps the sound from replaying every frame.
        if (attackAnimation)
        {
            attackAnimation = false;
            SFX.Play();
            StartCoroutine(playerDamageAnything());
        }
    }

    /// <summary>
    /// Loads "Level 3" after one second on the dead sprite. The WLAAlive guard keeps this coroutine
    /// from starting more than once.
    /// </summary>
    public IEnumerator WLADeathAnimation()
    {
        WLA.GetComponent<Image>().sprite = WLADead;
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("Level 3");
    }




}
