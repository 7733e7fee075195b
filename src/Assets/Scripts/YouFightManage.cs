/*
 * Runs a turn-based card battle between BattlePlayer and the enemy object You. Health, defence,
 * time and next-attack damage are kept as integer text in TextMeshPro child labels, which the
 * methods parse and rewrite. Start copies the card counts from the Player-tagged PlayerController,
 * totals the deck and deals four cards. Each frame, Update resolves an enemy turn when the public
 * EnemyTurn flag is raised, checks for a win or loss, and redraws bars, counters, the end-turn
 * glow, attack effects and time pips from those labels. Cards come from per-kind counts without
 * replacement, and the kind-number lookups returnName through returnBase describe them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Audio;

public class YouFightManage : MonoBehaviour {

    public bool useAtkNextTurn = true;
    public bool useDefNextTurn = true;

    public bool UseDef = true;
    public bool UseAtk = true;

    /// <summary>
    /// Chooses the enemy's next attack in YouAttack: 1 deals 5, 2 deals 10, and 3 deals 15 and then
    /// wraps back to 1. Any other value gives that enemy turn no base damage and only increments
    /// the counter.
    /// </summary>
    public int YouCounter = 1;

    private GameObject Player;
    public GameObject BattlePlayer;

    public GameObject Card1;
    public GameObject Card2;
    public GameObject Card3;
    public GameObject Card4;
    /// <summary>
    /// Total number of cards in the deck, fixed in Start from the per-kind counts.
    /// </summary>
    private int NumCards;
    /// <summary>
    /// Cards dealt since the last reshuffle. drawCards compares it with NumCards to decide whether
    /// a full hand of four remains.
    /// </summary>
    private int CardsPlayed;

    //cards
    public Sprite Stickynote;
    public Sprite StickynoteHover;
    public Sprite DebuffNote;
    public Sprite Heal;
    public Sprite Damage;
    public Sprite Defend;
    public Sprite DebuffTime;
    public Sprite HealDef;
    public Sprite TimeNextTurn;
    public Sprite Reroll;
    public Sprite Discard;
    public Sprite NoteNoTime;

    /// <summary>
    /// Health bar image under BattlePlayer, and its scale at Start, which is the full-health
    /// reference that HealthBars scales from every frame.
    /// </summary>
    GameObject PlayerHealthBar;
    Vector3 PlayerHealthScaleInitial;

    /// <summary>
    /// The same pair for the enemy's health bar.
    /// </summary>
    GameObject YouHealthBar;
    Vector3 YouHealthScaleInitial;

    //card properties
    public int Motivation = 5;
    /// <summary>
    /// Each card kind has a count in the deck (public) and a count dealt since the last reshuffle
    /// (private, *Used). randomCard deals a kind only while its used count differs from its count,
    /// and each reshuffle sets every used count back to 0.
    /// </summary>
    private int MotivationUsed;
    public int Study = 5;
    private int StudyUsed;
    public int HobbyTime = 4;
    private int HobbyTimeUsed;
    public int PlanAhead;
    private int PlanAheadUsed;
    public int ProductiveWeek;
    private int ProductiveWeekUsed;
    public int Reasssurance;
    private int ReassuranceUsed;
    public int WorkFrenzy;
    private int WorkFrenzyUsed;
    public int SupportNetwork;
    private int SupportNetworkUsed;
    /// <summary>
    /// Doubt keeps its field value, because Start does not copy it from PlayerController as it does
    /// the other counts.
    /// </summary>
    public int Doubt = 1;
    private int DoubtUsed;

    public GameObject DiscardPileNum;
    /// <summary>
    /// Shown in the discard counter. drawCards sets it to CardsPlayed before dealing, so it counts
    /// the cards dealt before the current hand, not the hand itself.
    /// </summary>
    public int runningCardsUsed;

    public GameObject EndTurnButton;
    public Sprite EndTurn;
    public Sprite EndTurnGlow;

    //sfx
    public AudioSource SFX;

    //animation
    public Sprite playerIdle;
    public Sprite playerAttack;
    public Sprite YouIdle;
    public Sprite YouAttackImg;
    /// <summary>
    /// Raised outside this class. checkAttack consumes it on the next frame to play the sound and
    /// the player attack sprite once.
    /// </summary>
    public bool attackAnimation;

    public GameObject You;
    /// <summary>
    /// Makes sure the win path starts the one-second NextScene coroutine only once, even though
    /// CheckWinLose runs every frame.
    /// </summary>
    private bool YouAlive = true;

    /// <summary>
    /// Raised outside this class to give the turn to the enemy. EnemyTurnCheck resolves the whole
    /// enemy turn and lowers the flag in the same frame.
    /// </summary>
    public bool EnemyTurn;
    /// <summary>
    /// Set when a Doubt card is dealt, so the next enemy turn deals 10 extra damage. It is cleared
    /// after that turn.
    /// </summary>
    public bool DamagedNextTurn;

    /// <summary>
    /// Nine pips that show the player's remaining time. updateTime lights the first N pips for a
    /// time label of N.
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
    /// Time the player gets at the start of their next turn. EnemyTurnCheck applies it and then
    /// resets it to 3, so raising it affects only one turn.
    /// </summary>
    public int nextTime = 3;

    void Start()
    {
        // The coroutines below wait with WaitForSeconds, which uses scaled time, so at a time
        // scale of 0 they would never finish. Start forces normal speed.
        Time.timeScale = 1;

        // Needs an active object tagged Player that has a PlayerController. The counts are copied
        // only once, and only Health is written back, on a win.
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
        DoubtUsed = 0;

        runningCardsUsed = 0;

        PlayerHealthBar = BattlePlayer.transform.Find("HealthIMG").gameObject;
        YouHealthBar = You.transform.Find("HealthIMG").gameObject;
        // The initial scales are captured before HealthBars first runs, because each frame it
        // computes the scale from these values, not from the current scale.
        PlayerHealthScaleInitial = PlayerHealthBar.GetComponent<RectTransform>().localScale;
        YouHealthScaleInitial = YouHealthBar.GetComponent<RectTransform>().localScale;

        nextTime = 3;

        
        // Example: counts 5, 5, 4, 0, 0, 0, 0, 0 plus Doubt 1 give NumCards 15, which
        // DiscardPileText shows as x/15.
        NumCards = Motivation + Study + HobbyTime + PlanAhead + ProductiveWeek + Reasssurance + WorkFrenzy + SupportNetwork + Doubt;
        drawCards();
    }

    // Update is called once per frame
    void Update()
    {
        // The order matters: the enemy turn resolves first, so the win/lose check and the bars in
        // the same frame already see its damage.
        EnemyTurnCheck();
        CheckWinLose();
        HealthBars();
        DiscardPileText();
        CheckEndTurn();
        checkAttack();
        updateTime();

    }

    /// <summary>
    /// Mirrors the time label onto the pips. "0" hides all nine, "1" to "8" light that many from
    /// Time1 upward, and any other text, such as "9", "12" or "-1", lights all nine.
    /// </summary>
    private void updateTime() {
        if (BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text == "0") {
            Time1.SetActive(false);
            Time2.SetActive(false);
            Time3.SetActive(false);
            Time4.SetActive(false);
            Time5.SetActive(false);
            Time6.SetActive(false);
            Time7.SetActive(false);
            Time8.SetActive(false);
            Time9.SetActive(false);
        } else if (BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text == "1") {
            Time1.SetActive(true);
            Time2.SetActive(false);
            Time3.SetActive(false);
            Time4.SetActive(false);
            Time5.SetActive(false);
            Time6.SetActive(false);
            Time7.SetActive(false);
            Time8.SetActive(false);
            Time9.SetActive(false);
        } else if (BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text == "2") {
            Time1.SetActive(true);
            Time2.SetActive(true);
            Time3.SetActive(false);
            Time4.SetActive(false);
            Time5.SetActive(false);
            Time6.SetActive(false);
            Time7.SetActive(false);
            Time8.SetActive(false);
            Time9.SetActive(false);
        } else if (BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text == "3") {
            Time1.SetActive(true);
            Time2.SetActive(true);
            Time3.SetActive(true);
            Time4.SetActive(false);
            Time5.SetActive(false);
            Time6.SetActive(false);
            Time7.SetActive(false);
            Time8.SetActive(false);
            Time9.SetActive(false);
        } else if (BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text == "4") {
            Time1.SetActive(true);
            Time2.SetActive(true);
            Time3.SetActive(true);
            Time4.SetActive(true);
            Time5.SetActive(false);
            Time6.SetActive(false);
            Time7.SetActive(false);
            Time8.SetActive(false);
            Time9.SetActive(false);
        } else if (BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text == "5") {
            Time1.SetActive(true);
            Time2.SetActive(true);
            Time3.SetActive(true);
            Time4.SetActive(true);
            Time5.SetActive(true);
            Time6.SetActive(false);
            Time7.SetActive(false);
            Time8.SetActive(false);
            Time9.SetActive(false);
        } else if (BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text == "6") {
            Time1.SetActive(true);
            Time2.SetActive(true);
            Time3.SetActive(true);
            Time4.SetActive(true);
            Time5.SetActive(true);
            Time6.SetActive(true);
            Time7.SetActive(false);
            Time8.SetActive(false);
            Time9.SetActive(false);
        } else if (BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text == "7") {
            Time1.SetActive(true);
            Time2.SetActive(true);
            Time3.SetActive(true);
            Time4.SetActive(true);
            Time5.SetActive(true);
            Time6.SetActive(true);
            Time7.SetActive(true);
            Time8.SetActive(false);
            Time9.SetActive(false);
        } else if (BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text == "8") {
            Time1.SetActive(true);
            Time2.SetActive(true);
            Time3.SetActive(true);
            Time4.SetActive(true);
            Time5.SetActive(true);
            Time6.SetActive(true);
            Time7.SetActive(true);
            Time8.SetActive(true);
            Time9.SetActive(false);
        } else {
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
    /// The end-turn button glows only when the time label reads exactly "0"; any other text shows
    /// the plain sprite.
    /// </summary>
    private void CheckEndTurn() {
        if (BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text == "0") {
            EndTurnButton.GetComponent<Image>().sprite = EndTurnGlow;
        } else {
            EndTurnButton.GetComponent<Image>().sprite = EndTurn;
        }
    }

    /// <summary>
    /// Example: 8 cards dealt before this hand out of a 15-card deck shows "8/15".
    /// </summary>
    private void DiscardPileText() {
        DiscardPileNum.transform.Find("DiscardText").GetComponent<TextMeshProUGUI>().text = runningCardsUsed.ToString() + "/" + NumCards.ToString();
    }

    private void HealthBars() {

        // The bar's height is its initial height times health divided by the maximum, which is 100
        // for the player and 150 for the enemy. For example, player health 75 with an initial y of
        // 1 gives y 0.75. Width and depth do not change. int.Parse throws if a label holds text
        // that is not an integer.
        PlayerHealthBar.GetComponent<RectTransform>().localScale = new Vector3(PlayerHealthScaleInitial.x, PlayerHealthScaleInitial.y * int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) / 100, PlayerHealthScaleInitial.z);
        YouHealthBar.GetComponent<RectTransform>().localScale = new Vector3(YouHealthScaleInitial.x, YouHealthScaleInitial.y * int.Parse(You.transform.Find("health").GetComponent<TextMeshProUGUI>().text) / 150, YouHealthScaleInitial.z);

        // Zero defence hides both the number and its icon. Transform.Find still finds the inactive
        // label, so both reappear once defence is nonzero.
        if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) == 0) {
            BattlePlayer.transform.Find("defence").gameObject.SetActive(false);
            BattlePlayer.transform.Find("DefenceIMG").gameObject.SetActive(false);
        } else {
            BattlePlayer.transform.Find("defence").gameObject.SetActive(true);
            BattlePlayer.transform.Find("DefenceIMG").gameObject.SetActive(true);
        }
        if (int.Parse(You.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) == 0) {
            You.transform.Find("defence").gameObject.SetActive(false);
            You.transform.Find("DefenceIMG").gameObject.SetActive(false);
        } else {
            You.transform.Find("defence").gameObject.SetActive(true);
            You.transform.Find("DefenceIMG").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// One enemy turn runs in this order: the enemy attacks, the player gets nextTime as their
    /// time, a new hand is dealt, and the player's defence is cleared, so defence lasts through
    /// only one enemy attack. Because dealing comes after the attack, a Doubt drawn now affects the
    /// following enemy turn.
    /// </summary>
    private void EnemyTurnCheck() {
        if (EnemyTurn) {
            YouAttack();
            EnemyTurn = false;
            BattlePlayer.transform.Find("time").GetComponent<TextMeshProUGUI>().text = nextTime.ToString();
            nextTime = 3;
            drawCards();
            BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
        }
    }

    private void YouAttack() {
        StartCoroutine(YouAttackAnimation());
        if (YouCounter == 1) {
            // Defence absorbs damage first. It is reduced by the hit, and if it goes negative, the
            // overflow comes off health and defence goes back to 0. Example: defence 3 and a hit
            // of 5 give defence -2, so health 60 becomes 58 and defence becomes 0.
            BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) - 5).ToString();
            if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) < 0) {
                BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) + int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text)).ToString();
                BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
            }
            StartCoroutine(YouAttackAnimation());
            // The damage label previews the next attack: after this 5-damage hit it shows 10,
            // after the 10 it shows 15, and after the 15 it shows 5.
            You.transform.Find("damage").GetComponent<TextMeshProUGUI>().text = "10";
        } 

        if (YouCounter == 2) {

            BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) - 10).ToString();
            if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) < 0) {
                BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) + int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text)).ToString();
                BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
            }
            StartCoroutine(YouAttackAnimation());
            You.transform.Find("damage").GetComponent<TextMeshProUGUI>().text = "15";
        }

        if (YouCounter == 3) {
            // The counter is reset to 0 here so that the shared increment below makes it 1. The
            // ifs are not chained with else, but only one of them can match per call, because
            // branches 1 and 2 leave the counter unchanged.
            YouCounter = 0;
            BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) - 15).ToString();
            if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) < 0) {
                BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) + int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text)).ToString();
                BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
            }
            StartCoroutine(YouAttackAnimation());
            You.transform.Find("damage").GetComponent<TextMeshProUGUI>().text = "5";
        }   

        YouCounter++;

        // The Doubt penalty is a separate 10-damage hit after the main attack, and it goes through
        // the same defence rule.
        if (DamagedNextTurn) {
            BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) - 10).ToString();
            if (int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text) < 0) {
                BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) + int.Parse(BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text)).ToString();
                BattlePlayer.transform.Find("defence").GetComponent<TextMeshProUGUI>().text = "0";
            }
            DamagedNextTurn = false;
        }

    }  

    /// <summary>
    /// Win: once enemy health is at or below 0, the player's battle health is saved into
    /// PlayerController and the "Win" scene loads after a one-second delay.
    /// </summary>
    private void CheckWinLose() {
        if (int.Parse(You.transform.Find("health").GetComponent<TextMeshProUGUI>().text) <= 0 && YouAlive) {
            YouAlive = false;
            Player.GetComponent<PlayerController>().Health = int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text);
            StartCoroutine(NextScene());
        }
        // Loss: when player health is at or below 0, the label is clamped to 0, the Player object
        // is reactivated, and "Level 4" loads with no delay.
        if (int.Parse(BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text) <= 0) {
            BattlePlayer.transform.Find("health").GetComponent<TextMeshProUGUI>().text = "0";
            Player.SetActive(true);
            SceneManager.LoadScene("Level 4");
        }
    }

    /// <summary>
    /// Deals into the slots Card1 to Card4 when at least four undealt cards remain. Each slot gets
    /// its name, effect, cost, effect image and base image from the kind number that randomCard
    /// returns.
    /// </summary>
    private void drawCards() {
        if (NumCards-CardsPlayed >= 4) {
            // Recorded before dealing, so the counter leaves out the hand being dealt.
            runningCardsUsed = CardsPlayed;
            Card1.SetActive(true);
            Card2.SetActive(true);
            Card3.SetActive(true);
            Card4.SetActive(true);

            int card1 = randomCard();
            Card1.transform.Find("name").GetComponent<TextMeshProUGUI>().text = returnName(card1);
            Card1.transform.Find("int").GetComponent<TextMeshProUGUI>().text = ReturnEffectValue(card1).ToString();
            Card1.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = returnCost(card1).ToString();
            Card1.transform.Find("EffectImage").GetComponent<Image>().sprite = returnSprite(card1);
            Card1.transform.Find("BaseImage").GetComponent<Image>().sprite = returnBase(card1);

            int card2 = randomCard();
            Card2.transform.Find("name").GetComponent<TextMeshProUGUI>().text = returnName(card2);
            Card2.transform.Find("int").GetComponent<TextMeshProUGUI>().text = ReturnEffectValue(card2).ToString();
            Card2.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = returnCost(card2).ToString();
            Card2.transform.Find("EffectImage").GetComponent<Image>().sprite = returnSprite(card2);
            Card2.transform.Find("BaseImage").GetComponent<Image>().sprite = returnBase(card2);

            int card3 = randomCard();
            Card3.transform.Find("name").GetComponent<TextMeshProUGUI>().text = returnName(card3);
            Card3.transform.Find("int").GetComponent<TextMeshProUGUI>().text = ReturnEffectValue(card3);
            Card3.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = returnCost(card3);
            Card3.transform.Find("EffectImage").GetComponent<Image>().sprite = returnSprite(card3);
            Card3.transform.Find("BaseImage").GetComponent<Image>().sprite = returnBase(card3);

            int card4 = randomCard();
            Card4.transform.Find("name").GetComponent<TextMeshProUGUI>().text = returnName(card4);
            Card4.transform.Find("int").GetComponent<TextMeshProUGUI>().text = ReturnEffectValue(card4).ToString();
            Card4.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = returnCost(card4).ToString();
            Card4.transform.Find("EffectImage").GetComponent<Image>().sprite = returnSprite(card4);
            Card4.transform.Find("BaseImage").GetComponent<Image>().sprite = returnBase(card4);
        } else {
            // Fewer than four cards are left, so the rest are dropped: every used count resets and
            // the method runs again on the full deck. Example: a 15-card deck with 12 dealt leaves
            // 3, so all 15 become available again. This relies on NumCards being at least four.
            MotivationUsed = 0;
            StudyUsed = 0;
            HobbyTimeUsed = 0;
            PlanAheadUsed = 0;
            ProductiveWeekUsed = 0;
            ReassuranceUsed = 0;
            WorkFrenzyUsed = 0;
            SupportNetworkUsed = 0;
            DoubtUsed = 0;

            CardsPlayed = 0;
            runningCardsUsed = 0;

            drawCards();
        }
        
    }


    /// <summary>
    /// Returns a card kind from 1 to 9 and marks one copy of it as dealt. A kind with no copies
    /// left is rejected and rolled again, so each kind that still has copies is equally likely,
    /// whatever its number of copies. If only Motivation and Doubt remain, each is picked half the
    /// time, even with four Motivation copies and one Doubt.
    /// </summary>
    public int randomCard() {
        // If all cards are used, reset used cards to have none be used, as drawCards does
        if (CardsPlayed >= NumCards) {
            MotivationUsed = 0;
            StudyUsed = 0;
            HobbyTimeUsed = 0;
            PlanAheadUsed = 0;
            ProductiveWeekUsed = 0;
            ReassuranceUsed = 0;
            WorkFrenzyUsed = 0;
            SupportNetworkUsed = 0;
            DoubtUsed = 0;
            CardsPlayed = 0;
            runningCardsUsed = 0;
        }
        // Random.Range with int arguments leaves out the upper bound, so it gives 1 to 9.
        int index = Random.Range(1, 10);

        // The != test stops a kind once its used count, which only ever grows by one, reaches its
        // count. A count of 0 is also ruled out by the > 0 test.
        if (index == 1 && Motivation > 0 && MotivationUsed != Motivation) {
            MotivationUsed += 1;
            CardsPlayed += 1;
            return index;
        } else if (index == 2 && Study > 0 && StudyUsed != Study) {
            StudyUsed += 1;
            CardsPlayed += 1;
            return index;
        } else if (index == 3 && HobbyTime > 0 && HobbyTimeUsed != HobbyTime) {
            HobbyTimeUsed += 1;
            CardsPlayed += 1;
            return index;
        } else if (index == 4 && PlanAhead > 0 && PlanAheadUsed != PlanAhead) {
            PlanAheadUsed += 1;
            CardsPlayed += 1;
            return index;
        } else if (index == 5 && ProductiveWeek > 0 && ProductiveWeekUsed != ProductiveWeek) {
            ProductiveWeekUsed += 1;
            CardsPlayed += 1;
            return index;
        } else if (index == 7 && WorkFrenzy > 0 && WorkFrenzyUsed != WorkFrenzy) {
            WorkFrenzyUsed += 1;
            CardsPlayed += 1;
            return index;
        } else if (index == 6 && Reasssurance > 0 && ReassuranceUsed != Reasssurance) {
            ReassuranceUsed += 1;
            CardsPlayed += 1;
            return index;
        } else if (index == 8 && SupportNetwork > 0 && SupportNetworkUsed != SupportNetwork) {
            SupportNetworkUsed += 1;
            CardsPlayed +=1;
            return index;
        } else if (index == 9 && Doubt > 0 && DoubtUsed != Doubt) {
            DoubtUsed += 1;
            CardsPlayed += 1;
            // The penalty is set when Doubt is dealt, not when it is played.
            DamagedNextTurn = true;
            return index;
        } else {
            // Rolls again by recursion until it lands on a kind that still has copies.
            return randomCard();
        }
    }

    

    /// <summary>
    /// Display name for each kind. Kind 6, which the Reasssurance field counts, is shown as
    /// "Solace".
    /// </summary>
    public string returnName(int index)
    {
        if (index == 1)
        {
            return "Motivation";
        } else if (index == 2)
        {
            return "Study";
        } else if (index == 3)
        {
            return "Hobby Time";
        } else if (index == 4)
        {
            return "Plan Ahead";
        } else if (index == 5)
        {
            return "Productive Week";
        } else if(index == 6)
        {
            return "Solace";
        } else if(index == 7)
        {
            return "Work Frenzy";
        } else if(index == 8)
        {
            return "Support Network";
        } else if(index == 9)
        {
            return "Doubt";
        }
        // Numbers outside 1 to 9 give a visible name with the number in it, instead of throwing.
        return "Index was:" + index.ToString();
    }

    /// <summary>
    /// Text for the card's "int" label. Kinds 5 and 8 and unknown numbers show nothing.
    /// </summary>
    public string ReturnEffectValue(int index)
    {
        if (index == 1)
        {
            return "5";
        } else if (index == 2)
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
            // Kind 6 shows two values, 5 and 5, separated by two spaces in one label.
            return ("5" + " " + " " + "5");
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
            return "10";
        }
        return "";
    }

    /// <summary>
    /// Cost text for the card's "cost" label. Kind 5, kind 9 and unknown numbers get an empty
    /// string, so those cards show no cost.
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
    /// Effect icon for each kind; kinds 1 and 7 share the Damage icon.
    /// </summary>
    public Sprite returnSprite(int index) {
        if (index == 1) {
            return Damage;
        }
        else if (index == 2) {
            return Defend;
        }
        else if (index == 3) {
            return Heal;
        }
        else if (index == 4) {
            return TimeNextTurn;
        }
        else if (index == 5) {
            return Reroll;
        }
        else if (index == 6) {
            return HealDef;
        }
        else if (index == 7) {
            return Damage;
        }
        else if (index == 8) {
            return Discard;
        }
        // Kind 9 and unknown numbers also fall back to the Damage icon.
        return Damage;
    }

    /// <summary>
    /// Base art: Doubt (9) and kind 5 each get their own background, and every other number,
    /// unknown ones included, gets Stickynote.
    /// </summary>
    public Sprite returnBase(int index) {
        if (index == 9) {
            return DebuffNote;
        } else if (index == 5) {
            return NoteNoTime;
        }
        return Stickynote;
    }



    /// <summary>
    /// Shows the player's attack sprite for 0.2 seconds and then returns to idle; checkAttack
    /// starts it.
    /// </summary>
    public IEnumerator playerDamageAnything() {
        BattlePlayer.GetComponent<Image>().sprite = playerAttack;
        yield return new WaitForSeconds(0.2f);
        BattlePlayer.GetComponent<Image>().sprite = playerIdle;
    }

    /// <summary>
    /// The same sprite swap for the enemy, held for 0.4 seconds.
    /// </summary>
    public IEnumerator YouAttackAnimation() {
        You.GetComponent<Image>().sprite = YouAttackImg;
        yield return new WaitForSeconds(0.4f);
        You.GetComponent<Image>().sprite = YouIdle;
    }

    /// <summary>
    /// The flag is lowered before the effect starts, so each raise plays the sound and the
    /// animation exactly once.
    /// </summary>
    public void checkAttack() 
    {
        if (attackAnimation == true)
        {
            attackAnimation = false;
            SFX.Play();
            StartCoroutine(playerDamageAnything());
        }
    }


   /// <summary>
   /// Waits one second, then loads the Win scene. YouAlive ensures it is started only once.
   /// </summary>
   IEnumerator NextScene() {
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("Win");
    }
}
