/*
 * Lets the player drag a battle card across a UI canvas and, on release, applies that card's
 * effect to whatever it overlaps: the nearest enemy, the player, or the nearest other card.
 * Overlap is tracked through 2D collision callbacks that set one flag per tag. DropHandler reads
 * those flags together with the card's displayed name to pick an effect. All combat numbers (time,
 * health, defence) live as text in TextMeshPro children of the player and enemy objects, so each
 * effect parses the text, does its arithmetic and writes the string back. Start must run first to
 * find the Manager-tagged object, whose fight-manager component is detected by type to record card
 * use, animations and next-turn flags, while Update copies its permissions every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using TMPro;

public class CardPrefabScript : MonoBehaviour
{

    /// <summary>
    /// Canvas the card is drawn on, assigned in the Inspector. DragHandler uses its RectTransform
    /// and worldCamera to turn pointer positions into card positions.
    /// </summary>
    [SerializeField] private Canvas canvas;
    /// <summary>
    /// Home position captured in Start. DropHandler moves the card back here at the end of every
    /// drop, whether or not an effect fired.
    /// </summary>
    private Vector2 initialPos;
    /// <summary>
    /// Overlap flags, one per target tag, set by OnCollisionEnter2D and cleared by
    /// OnCollisionExit2D. They are plain booleans rather than counts, so leaving one object with a
    /// tag clears the flag even while another object with that tag is still touching.
    /// </summary>
    bool OverEnemy;
    bool OverPlayer;
    bool OverCard;
    /// <summary>
    /// Manager-tagged object nearest to the card when Start runs. It carries one of the four
    /// fight-manager components, which DropHandler and Update tell apart with TryGetComponent.
    /// </summary>
    GameObject fightmanager;
    /// <summary>
    /// Refreshed in Update every frame. Study and the defence part of Solace need CanUseDefence,
    /// while Motivation and Work Frenzy need CanUseAttack. Each flag is true unless the manager has
    /// the component that governs it.
    /// </summary>
    bool CanUseDefence;
    bool CanUseAttack;

    /// <summary>
    /// Drag callback that takes generic event data and casts it to PointerEventData, so it must be
    /// wired to a pointer-driven event or the cast throws.
    /// </summary>
    public void DragHandler(BaseEventData data)
    {
        PointerEventData pointerdata = (PointerEventData)data;
        Vector2 position;
        // The pointer's screen position is mapped into the canvas rectangle's local space using
        // the canvas camera. The result then goes through TransformPoint back into world space,
        // which puts the card under the pointer.
        RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)canvas.transform, pointerdata.position, canvas.worldCamera, out position);
        transform.position = canvas.transform.TransformPoint(position);
        // Moving the card to the end of its parent's children makes the UI draw it above the other
        // cards while it is dragged.
        transform.SetAsLastSibling();
    }

    /// <summary>
    /// Raises the flag matching the touching object's tag. A GameObject has one tag, so one contact
    /// sets at most one flag, but separate contacts can leave several flags true at once.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("Enemy"))
        {
            OverEnemy = true;
        }
        if (col.gameObject.CompareTag("BattlePlayer"))
        {
            OverPlayer = true;
        }
        if (col.gameObject.CompareTag("Card"))
        {
            OverCard = true;
        }
    }
    /// <summary>
    /// Mirror of OnCollisionEnter2D: clears the flag for the tag of the object that stopped
    /// touching.
    /// </summary>
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Enemy"))
        {
            OverEnemy = false;
        }
        if (collision.gameObject.CompareTag("BattlePlayer"))
        {
            OverPlayer = false;
        }
        if (collision.gameObject.CompareTag("Card"))
        {
            OverCard = false;
        }
    }



    /// <summary>
    /// Applies the dropped card's effect, choosing it by comparing this card's name text with fixed
    /// strings. The enemy, player and card blocks are separate ifs tested in that order. Played
    /// cards are hidden with SetActive(false), and their time cost is subtracted from the player's
    /// time text. The card stays at the drop point until the last line, so every nearest-object
    /// search in here measures from where it was released.
    /// </summary>
    public void DropHandler()
    { 
        // Gate for every effect: when the player's time is 0 or below, the card only snaps back.
        // Single cards add their own stricter checks, such as the 2 time that Work Frenzy
        // requires.
        if ( Int32.Parse(FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text) > 0)
        {
            // Attack cards, played on the enemy nearest to the drop point.
            if (OverEnemy)
            {
                // Motivation: costs 1 time and needs CanUseAttack. The manager chain below starts
                // the attack animation and counts the card. Then 5 damage is applied, with enemy
                // defence absorbing it before health.
                if ( this.gameObject.transform.Find("name").GetComponent<TextMeshProUGUI>().text == "Motivation" && CanUseAttack)
                {
                    // The manager types are tried in a fixed order (Portfolio, Ahead, Road, You),
                    // and only the first one found is updated, because each later test sits in the
                    // previous one's else.
                    PortfolioFightManage prf;
                    if (fightmanager.TryGetComponent<PortfolioFightManage>(out prf))
                    {
                        prf.attackAnimation = true;
                        fightmanager.GetComponent<PortfolioFightManage>().runningCardsUsed += 1;
                    }
                    else
                    {
                        AheadFightManage ahd;
                        if (fightmanager.TryGetComponent<AheadFightManage>(out ahd))
                        {
                            ahd.attackAnimation = true;
                            fightmanager.GetComponent<AheadFightManage>().runningCardsUsed += 1;
                        }
                        else
                        {
                            RoadFightManage rd;
                            if (fightmanager.TryGetComponent<RoadFightManage>(out rd))
                            {
                                fightmanager.GetComponent<RoadFightManage>().runningCardsUsed += 1;
                                rd.attackAnimation = true;
                                // The extra damage animation is set only on a Road manager, and
                                // only when the nearest enemy object is named The Long Road.
                                if (FindClosestEnemy().name == "The Long Road")
                                {
                                    rd.RoadDamageAnimation = true;
                                }
                            }
                            else
                            {
                                YouFightManage you;
                                if (fightmanager.TryGetComponent<YouFightManage>(out you))
                                {
                                    fightmanager.GetComponent<YouFightManage>().runningCardsUsed += 1;
                                    you.attackAnimation = true;
                                }
                            }
                        }
                    }
                    // Defence is compared as text, so only the exact string 0 counts as no defence
                    // and sends the full 5 to health.
                    if (FindClosestEnemy().transform.Find("defence").GetComponent<TextMeshProUGUI>().text == "0")
                    {
                        // Example: health 20 with defence 0 becomes health 15. The result is not
                        // clamped, so health text can go below zero.
                        FindClosestEnemy().transform.Find("health").GetComponent<TextMeshProUGUI>().text = (Int32.Parse(FindClosestEnemy().transform.Find("health").GetComponent<TextMeshProUGUI>().text) - 5).ToString();
                        // Hiding the card does not end the method. The time cost is still paid,
                        // and the later player and card blocks still test the same unchanged name.
                        this.gameObject.SetActive(false);
                        FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text = (Int32.Parse(FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text) - 1).ToString();
                        
                    }
                    else
                    {
                        // Defence takes the hit first. Example: defence 8 gives defence 3 and
                        // leaves health untouched.
                        FindClosestEnemy().transform.Find("defence").GetComponent<TextMeshProUGUI>().text = (Int32.Parse(FindClosestEnemy().transform.Find("defence").GetComponent<TextMeshProUGUI>().text) - 5).ToString();
                        // A negative result is the damage defence could not absorb. Example:
                        // defence 3 and health 40 give defence -2, then health 40 + (-2) = 38, and
                        // defence is reset to 0.
                        if (Int32.Parse(FindClosestEnemy().transform.Find("defence").GetComponent<TextMeshProUGUI>().text) < 0)
                        {
                            FindClosestEnemy().transform.Find("health").GetComponent<TextMeshProUGUI>().text = (Int32.Parse(FindClosestEnemy().transform.Find("health").GetComponent<TextMeshProUGUI>().text) + Int32.Parse(FindClosestEnemy().transform.Find("defence").GetComponent<TextMeshProUGUI>().text)).ToString();
                            FindClosestEnemy().transform.Find("defence").GetComponent<TextMeshProUGUI>().text = ("0");
                        }
                        this.gameObject.SetActive(false);
                        FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text = (Int32.Parse(FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text) - 1).ToString();
                    }
                }
                // Work Frenzy follows the same flow as Motivation with 15 damage and a cost of 2
                // time. It also needs at least 2 time on top of the outer check.
                if (this.gameObject.transform.Find("name").GetComponent<TextMeshProUGUI>().text == "Work Frenzy" && Int32.Parse(FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text) >= 2 && CanUseAttack)
                {
                    PortfolioFightManage prf;
                    if (fightmanager.TryGetComponent<PortfolioFightManage>(out prf))
                    {
                        prf.attackAnimation = true;
                        fightmanager.GetComponent<PortfolioFightManage>().runningCardsUsed += 1;
                    }
                    else
                    {
                        AheadFightManage ahd;
                        if (fightmanager.TryGetComponent<AheadFightManage>(out ahd))
                        {
                            ahd.attackAnimation = true;
                            fightmanager.GetComponent<AheadFightManage>().runningCardsUsed += 1;
                        }
                        else
                        {
                            RoadFightManage rd;
                            if (fightmanager.TryGetComponent<RoadFightManage>(out rd))
                            {
                                fightmanager.GetComponent<RoadFightManage>().runningCardsUsed += 1;
                                rd.attackAnimation = true;

                            }
                            else
                            {
                                YouFightManage you;
                                if (fightmanager.TryGetComponent<YouFightManage>(out you))
                                {
                                    fightmanager.GetComponent<YouFightManage>().runningCardsUsed += 1;
                                    you.attackAnimation = true;
                                }
                            }
                        }
                    }
                    // With no defence, the full 15 comes off health, e.g. 50 becomes 35.
                    if (FindClosestEnemy().transform.Find("defence").GetComponent<TextMeshProUGUI>().text == "0")
                    {
                        FindClosestEnemy().transform.Find("health").GetComponent<TextMeshProUGUI>().text = (Int32.Parse(FindClosestEnemy().transform.Find("health").GetComponent<TextMeshProUGUI>().text) - 15).ToString();
                        this.gameObject.SetActive(false);
                        FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text = (Int32.Parse(FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text) - 2).ToString();

                    }
                    else
                    {
                        // Example: defence 10 and health 50 give defence -5, then health 45 and
                        // defence 0.
                        FindClosestEnemy().transform.Find("defence").GetComponent<TextMeshProUGUI>().text = (Int32.Parse(FindClosestEnemy().transform.Find("defence").GetComponent<TextMeshProUGUI>().text) - 15).ToString();
                        if (Int32.Parse(FindClosestEnemy().transform.Find("defence").GetComponent<TextMeshProUGUI>().text) < 0)
                        {
                            FindClosestEnemy().transform.Find("health").GetComponent<TextMeshProUGUI>().text = (Int32.Parse(FindClosestEnemy().transform.Find("health").GetComponent<TextMeshProUGUI>().text) + Int32.Parse(FindClosestEnemy().transform.Find("defence").GetComponent<TextMeshProUGUI>().text)).ToString();
                            FindClosestEnemy().transform.Find("defence").GetComponent<TextMeshProUGUI>().text = ("0");
                        }
                        this.gameObject.SetActive(false);
                        FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text = (Int32.Parse(FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text) - 2).ToString();
                    }
                }
            }
            // Self-targeted cards, played while the card overlaps the player. Each counts itself
            // on the first manager type found, in the same order as the attack cards but without
            // an animation flag.
            if (OverPlayer)
            {
                // Study: costs 1 time and needs CanUseDefence. It adds 5 to the player's defence
                // text with no upper limit.
                if (this.gameObject.transform.Find("name").GetComponent<TextMeshProUGUI>().text == "Study" && CanUseDefence)
                {
                    FindPlayer().transform.Find("defence").GetComponent<TextMeshProUGUI>().text = (Int32.Parse(FindPlayer().transform.Find("defence").GetComponent<TextMeshProUGUI>().text) + 5).ToString();
                    this.gameObject.SetActive(false);
                    FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text = (Int32.Parse(FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text) - 1).ToString();
                    PortfolioFightManage prf;
                    if (fightmanager.TryGetComponent<PortfolioFightManage>(out prf))
                    {
                        fightmanager.GetComponent<PortfolioFightManage>().runningCardsUsed += 1;
                    }
                    else
                    {
                        AheadFightManage ahd;
                        if (fightmanager.TryGetComponent<AheadFightManage>(out ahd))
                        {
                            fightmanager.GetComponent<AheadFightManage>().runningCardsUsed += 1;
                        }
                        else
                        {
                            RoadFightManage rd;
                            if (fightmanager.TryGetComponent<RoadFightManage>(out rd))
                            {
                                fightmanager.GetComponent<RoadFightManage>().runningCardsUsed += 1;
                            }
                            else
                            {
                                YouFightManage you;
                                if (fightmanager.TryGetComponent<YouFightManage>(out you))
                                {
                                    fightmanager.GetComponent<YouFightManage>().runningCardsUsed += 1;
                                }
                            }
                        }
                    }
                }
                // Solace: costs 2 time and needs at least 2. It is still played when CanUseDefence
                // is false; the defence part is then skipped and only the healing applies.
                if (this.gameObject.transform.Find("name").GetComponent<TextMeshProUGUI>().text == "Solace" && Int32.Parse(FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text) >= 2)
                {
                    if (CanUseDefence)
                    {
                        FindPlayer().transform.Find("defence").GetComponent<TextMeshProUGUI>().text = (Int32.Parse(FindPlayer().transform.Find("defence").GetComponent<TextMeshProUGUI>().text) + 5).ToString();
                    }
                    // Health is raised first and clamped afterwards, so 98 becomes 103 and is then
                    // written back as 100.
                    FindPlayer().transform.Find("health").GetComponent<TextMeshProUGUI>().text = (Int32.Parse(FindPlayer().transform.Find("health").GetComponent<TextMeshProUGUI>().text) + 5).ToString();
                    if (Int32.Parse(FindPlayer().transform.Find("health").GetComponent<TextMeshProUGUI>().text) > 100)
                    {
                        FindPlayer().transform.Find("health").GetComponent<TextMeshProUGUI>().text = "100";
                    }
                    // Time is spent after the effects, so the 2 needed by the check above is
                    // always there to pay.
                    this.gameObject.SetActive(false);
                    FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text = (Int32.Parse(FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text) - 2).ToString();
                    PortfolioFightManage prf;
                    if (fightmanager.TryGetComponent<PortfolioFightManage>(out prf))
                    {
                        fightmanager.GetComponent<PortfolioFightManage>().runningCardsUsed += 1;
                    }
                    else
                    {
                        AheadFightManage ahd;
                        if (fightmanager.TryGetComponent<AheadFightManage>(out ahd))
                        {
                            fightmanager.GetComponent<AheadFightManage>().runningCardsUsed += 1;
                        }
                        else
                        {
                            RoadFightManage rd;
                            if (fightmanager.TryGetComponent<RoadFightManage>(out rd))
                            {
                                fightmanager.GetComponent<RoadFightManage>().runningCardsUsed += 1;
                            }
                            else
                            {
                                YouFightManage you;
                                if (fightmanager.TryGetComponent<YouFightManage>(out you))
                                {
                                    fightmanager.GetComponent<YouFightManage>().runningCardsUsed += 1;
                                }
                            }
                        }
                    }
                }
                // Hobby Time: costs 2 time and heals 10, clamped to 100 the same way. It has no
                // defence or attack permission check, so it can be played whatever the manager's
                // flags are.
                if (this.gameObject.transform.Find("name").GetComponent<TextMeshProUGUI>().text == "Hobby Time" && Int32.Parse(FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text) >= 2)
                {
                    // Example: health 95 becomes 105, and the clamp below writes 100.
                    FindPlayer().transform.Find("health").GetComponent<TextMeshProUGUI>().text = (Int32.Parse(FindPlayer().transform.Find("health").GetComponent<TextMeshProUGUI>().text) + 10).ToString();
                    if (Int32.Parse(FindPlayer().transform.Find("health").GetComponent<TextMeshProUGUI>().text) > 100)
                    {
                        FindPlayer().transform.Find("health").GetComponent<TextMeshProUGUI>().text = "100";
                    }
                    this.gameObject.SetActive(false);
                    FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text = (Int32.Parse(FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text) - 2).ToString();
                    PortfolioFightManage prf;
                    if (fightmanager.TryGetComponent<PortfolioFightManage>(out prf))
                    {
                        fightmanager.GetComponent<PortfolioFightManage>().runningCardsUsed += 1;
                    }
                    else
                    {
                        AheadFightManage ahd;
                        if (fightmanager.TryGetComponent<AheadFightManage>(out ahd))
                        {
                            fightmanager.GetComponent<AheadFightManage>().runningCardsUsed += 1;
                        }
                        else
                        {
                            RoadFightManage rd;
                            if (fightmanager.TryGetComponent<RoadFightManage>(out rd))
                            {
                                fightmanager.GetComponent<RoadFightManage>().runningCardsUsed += 1;
                            }
                            else
                            {
                                YouFightManage you;
                                if (fightmanager.TryGetComponent<YouFightManage>(out you))
                                {
                                    fightmanager.GetComponent<YouFightManage>().runningCardsUsed += 1;
                                }
                            }
                        }
                    }
                }
                // Plan Ahead: costs 1 time and needs nothing beyond the outer check. It adds 2 to
                // the nextTime field of the first manager type found.
                if ( this.gameObject.transform.Find("name").GetComponent<TextMeshProUGUI>().text == "Plan Ahead")
                {
                    this.gameObject.SetActive(false);
                    FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text = (Int32.Parse(FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text) - 1).ToString();
                    PortfolioFightManage prf;
                    if (fightmanager.TryGetComponent<PortfolioFightManage>(out prf))
                    {
                        fightmanager.GetComponent<PortfolioFightManage>().runningCardsUsed += 1;
                        // nextTime is only changed here. How it is used depends on the manager,
                        // which reads it later.
                        fightmanager.GetComponent<PortfolioFightManage>().nextTime += 2;   
                    }
                    else
                    {
                        AheadFightManage ahd;
                        if (fightmanager.TryGetComponent<AheadFightManage>(out ahd))
                        {
                            fightmanager.GetComponent<AheadFightManage>().runningCardsUsed += 1;
                            fightmanager.GetComponent<AheadFightManage>().nextTime += 2;
                        }
                        else
                        {
                            RoadFightManage rd;
                            if (fightmanager.TryGetComponent<RoadFightManage>(out rd))
                            {
                                fightmanager.GetComponent<RoadFightManage>().runningCardsUsed += 1;
                                fightmanager.GetComponent<RoadFightManage>().nextTime += 2;
                            }
                            else
                            {
                                YouFightManage you;
                                if (fightmanager.TryGetComponent<YouFightManage>(out you))
                                {
                                    fightmanager.GetComponent<YouFightManage>().runningCardsUsed += 1;
                                    fightmanager.GetComponent<YouFightManage>().nextTime += 2;
                                }
                            }
                        }
                    }
                }
            }
            // Card-on-card effects. The target is the nearest other active card found by
            // FindClosestCard from the drop point.
            if (OverCard)
            {
                // Support Network cancels the overlapped card when it has one of four names. Each
                // name is paired with one manager type: Time Pressure adds 1 to Portfolio
                // nextTime, The Unknown sets Ahead useDefNextTurn, Isolation sets Road
                // useAtkNextTurn, and Doubt clears You DamagedNextTurn. Both cards are then hidden
                // and 1 time is spent. Over any other card, nothing happens and the card snaps
                // back.
                if (this.gameObject.transform.Find("name").GetComponent<TextMeshProUGUI>().text == "Support Network")
                {
                    // The name check is chained with else if, so at most one of the four pairings
                    // runs for a drop.
                    if (FindClosestCard().transform.Find("name").GetComponent<TextMeshProUGUI>().text == "Time Pressure")
                    {
                        fightmanager.GetComponent<PortfolioFightManage>().nextTime++;
                        FindClosestCard().SetActive(false);
                        this.gameObject.SetActive(false);
                        FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text = (Int32.Parse(FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text) - 1).ToString();
                        fightmanager.GetComponent<PortfolioFightManage>().runningCardsUsed += 1;
                    }
                    else if (FindClosestCard().transform.Find("name").GetComponent<TextMeshProUGUI>().text == "The Unknown")
                    {
                        fightmanager.GetComponent<AheadFightManage>().useDefNextTurn = true;
                        FindClosestCard().SetActive(false);
                        this.gameObject.SetActive(false);
                        FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text = (Int32.Parse(FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text) - 1).ToString();
                        fightmanager.GetComponent<AheadFightManage>().runningCardsUsed += 1;
                    }
                    else if (FindClosestCard().transform.Find("name").GetComponent<TextMeshProUGUI>().text == "Isolation")
                    {
                        fightmanager.GetComponent<RoadFightManage>().useAtkNextTurn = true;
                        FindClosestCard().SetActive(false);
                        this.gameObject.SetActive(false);
                        FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text = (Int32.Parse(FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text) - 1).ToString();
                        fightmanager.GetComponent<RoadFightManage>().runningCardsUsed += 1;
                    }
                    else if (FindClosestCard().transform.Find("name").GetComponent<TextMeshProUGUI>().text == "Doubt")
                    {
                        fightmanager.GetComponent<YouFightManage>().DamagedNextTurn = false;
                        FindClosestCard().SetActive(false);
                        this.gameObject.SetActive(false);
                        FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text = (Int32.Parse(FindPlayer().transform.Find("time").GetComponent<TextMeshProUGUI>().text) - 1).ToString();
                        fightmanager.GetComponent<YouFightManage>().runningCardsUsed += 1;
                    }
                }
                // Productive Week rerolls both this card and the nearest other card into random
                // cards from the manager. It copies name, effect value (int), cost and both
                // sprites onto each, and counts two card uses. It spends no time and hides neither
                // card, so both stay in play with their new faces.
                if (this.gameObject.transform.Find("name").GetComponent<TextMeshProUGUI>().text == "Productive Week")
                {
                    // The four manager types are tested here as separate ifs rather than an else
                    // chain, so every matching component on the manager runs its own reroll block.
                    PortfolioFightManage prf;
                    if (fightmanager.TryGetComponent<PortfolioFightManage>(out prf))
                    {
                        // One index from randomCard is passed to every return call, so all five
                        // fields written to this card come from the same pick.
                        int crd = fightmanager.GetComponent<PortfolioFightManage>().randomCard();
                        this.gameObject.transform.Find("name").GetComponent<TextMeshProUGUI>().text = fightmanager.GetComponent<PortfolioFightManage>().returnName(crd);
                        this.gameObject.transform.Find("int").GetComponent<TextMeshProUGUI>().text = fightmanager.GetComponent<PortfolioFightManage>().ReturnEffectValue(crd).ToString();
                        this.gameObject.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = fightmanager.GetComponent<PortfolioFightManage>().returnCost(crd).ToString();
                        this.gameObject.transform.Find("EffectImage").GetComponent<Image>().sprite = fightmanager.GetComponent<PortfolioFightManage>().returnSprite(crd);
                        this.gameObject.transform.Find("BaseImage").GetComponent<Image>().sprite = fightmanager.GetComponent<PortfolioFightManage>().returnBase(crd);
                        fightmanager.GetComponent<PortfolioFightManage>().runningCardsUsed += 1;
                        // This check runs before the nearest card is overwritten, because
                        // afterwards its name text holds the new random card. A Time Pressure
                        // target gives the same +1 nextTime that Support Network grants.
                        if (FindClosestCard().transform.Find("name").GetComponent<TextMeshProUGUI>().text == "Time Pressure")
                        {
                            fightmanager.GetComponent<PortfolioFightManage>().nextTime += 1;
                        }
                        // A second, separate pick, so the two rerolled cards can differ or match.
                        int crd1 = fightmanager.GetComponent<PortfolioFightManage>().randomCard();
                        // Searched again from the same spot. The target is still the nearest card,
                        // because only its texts and sprites changed and no card moved.
                        GameObject one = FindClosestCard();
                        one.transform.Find("name").GetComponent<TextMeshProUGUI>().text = fightmanager.GetComponent<PortfolioFightManage>().returnName(crd1);
                        one.transform.Find("int").GetComponent<TextMeshProUGUI>().text = fightmanager.GetComponent<PortfolioFightManage>().ReturnEffectValue(crd1).ToString();
                        one.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = fightmanager.GetComponent<PortfolioFightManage>().returnCost(crd1).ToString();
                        one.transform.Find("EffectImage").GetComponent<Image>().sprite = fightmanager.GetComponent<PortfolioFightManage>().returnSprite(crd1);
                        one.transform.Find("BaseImage").GetComponent<Image>().sprite = fightmanager.GetComponent<PortfolioFightManage>().returnBase(crd1);
                        fightmanager.GetComponent<PortfolioFightManage>().runningCardsUsed += 1;
                    }
                    AheadFightManage ahd;
                    if (fightmanager.TryGetComponent<AheadFightManage>(out ahd))
                    {
                        int crd = fightmanager.GetComponent<AheadFightManage>().randomCard();
                        this.gameObject.transform.Find("name").GetComponent<TextMeshProUGUI>().text = fightmanager.GetComponent<AheadFightManage>().returnName(crd);
                        this.gameObject.transform.Find("int").GetComponent<TextMeshProUGUI>().text = fightmanager.GetComponent<AheadFightManage>().ReturnEffectValue(crd).ToString();
                        this.gameObject.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = fightmanager.GetComponent<AheadFightManage>().returnCost(crd).ToString();
                        this.gameObject.transform.Find("EffectImage").GetComponent<Image>().sprite = fightmanager.GetComponent<AheadFightManage>().returnSprite(crd);
                        this.gameObject.transform.Find("BaseImage").GetComponent<Image>().sprite = fightmanager.GetComponent<AheadFightManage>().returnBase(crd);
                        fightmanager.GetComponent<AheadFightManage>().runningCardsUsed += 1;
                        // Same check before the overwrite, for the Ahead manager: a target named
                        // The Unknown sets useDefNextTurn.
                        if (FindClosestCard().transform.Find("name").GetComponent<TextMeshProUGUI>().text == "The Unknown")
                        {
                            fightmanager.GetComponent<AheadFightManage>().useDefNextTurn = true;
                        }
                        int crd1 = fightmanager.GetComponent<AheadFightManage>().randomCard();
                        GameObject one = FindClosestCard();
                        one.transform.Find("name").GetComponent<TextMeshProUGUI>().text = fightmanager.GetComponent<AheadFightManage>().returnName(crd1);
                        one.transform.Find("int").GetComponent<TextMeshProUGUI>().text = fightmanager.GetComponent<AheadFightManage>().ReturnEffectValue(crd1).ToString();
                        one.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = fightmanager.GetComponent<AheadFightManage>().returnCost(crd1).ToString();
                        one.transform.Find("EffectImage").GetComponent<Image>().sprite = fightmanager.GetComponent<AheadFightManage>().returnSprite(crd1);
                        one.transform.Find("BaseImage").GetComponent<Image>().sprite = fightmanager.GetComponent<AheadFightManage>().returnBase(crd1);
                        fightmanager.GetComponent<AheadFightManage>().runningCardsUsed += 1;

                    }
                    RoadFightManage rd;
                    if (fightmanager.TryGetComponent<RoadFightManage>(out rd))
                    {
                        int crd = fightmanager.GetComponent<RoadFightManage>().randomCard();
                        this.gameObject.transform.Find("name").GetComponent<TextMeshProUGUI>().text = fightmanager.GetComponent<RoadFightManage>().returnName(crd);
                        this.gameObject.transform.Find("int").GetComponent<TextMeshProUGUI>().text = fightmanager.GetComponent<RoadFightManage>().ReturnEffectValue(crd).ToString();
                        this.gameObject.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = fightmanager.GetComponent<RoadFightManage>().returnCost(crd).ToString();
                        this.gameObject.transform.Find("EffectImage").GetComponent<Image>().sprite = fightmanager.GetComponent<RoadFightManage>().returnSprite(crd);
                        this.gameObject.transform.Find("BaseImage").GetComponent<Image>().sprite = fightmanager.GetComponent<RoadFightManage>().returnBase(crd);
                        fightmanager.GetComponent<RoadFightManage>().runningCardsUsed += 1;
                        // For the Road manager, an Isolation target sets useAtkNextTurn before it
                        // is rerolled.
                        if (FindClosestCard().transform.Find("name").GetComponent<TextMeshProUGUI>().text == "Isolation")
                        {
                            fightmanager.GetComponent<RoadFightManage>().useAtkNextTurn = true;
                        }
                        int crd1 = fightmanager.GetComponent<RoadFightManage>().randomCard();
                        GameObject one = FindClosestCard();
                        one.transform.Find("name").GetComponent<TextMeshProUGUI>().text = fightmanager.GetComponent<RoadFightManage>().returnName(crd1);
                        one.transform.Find("int").GetComponent<TextMeshProUGUI>().text = fightmanager.GetComponent<RoadFightManage>().ReturnEffectValue(crd1).ToString();
                        one.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = fightmanager.GetComponent<RoadFightManage>().returnCost(crd1).ToString();
                        one.transform.Find("EffectImage").GetComponent<Image>().sprite = fightmanager.GetComponent<RoadFightManage>().returnSprite(crd1);
                        one.transform.Find("BaseImage").GetComponent<Image>().sprite = fightmanager.GetComponent<RoadFightManage>().returnBase(crd1);
                        fightmanager.GetComponent<RoadFightManage>().runningCardsUsed += 1;

                    }
                    YouFightManage you;
                    if (fightmanager.TryGetComponent<YouFightManage>(out you))
                    {
                        int crd = fightmanager.GetComponent<YouFightManage>().randomCard();
                        this.gameObject.transform.Find("name").GetComponent<TextMeshProUGUI>().text = fightmanager.GetComponent<YouFightManage>().returnName(crd);
                        this.gameObject.transform.Find("int").GetComponent<TextMeshProUGUI>().text = fightmanager.GetComponent<YouFightManage>().ReturnEffectValue(crd).ToString();
                        this.gameObject.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = fightmanager.GetComponent<YouFightManage>().returnCost(crd).ToString();
                        this.gameObject.transform.Find("EffectImage").GetComponent<Image>().sprite = fightmanager.GetComponent<YouFightManage>().returnSprite(crd);
                        this.gameObject.transform.Find("BaseImage").GetComponent<Image>().sprite = fightmanager.GetComponent<YouFightManage>().returnBase(crd);
                        fightmanager.GetComponent<YouFightManage>().runningCardsUsed += 1;
                        // For the You manager, a Doubt target clears DamagedNextTurn before it is
                        // rerolled.
                        if (FindClosestCard().transform.Find("name").GetComponent<TextMeshProUGUI>().text == "Doubt")
                        {
                            fightmanager.GetComponent<YouFightManage>().DamagedNextTurn = false;
                        }
                        int crd1 = fightmanager.GetComponent<YouFightManage>().randomCard();
                        GameObject one = FindClosestCard();
                        one.transform.Find("name").GetComponent<TextMeshProUGUI>().text = fightmanager.GetComponent<YouFightManage>().returnName(crd1);
                        one.transform.Find("int").GetComponent<TextMeshProUGUI>().text = fightmanager.GetComponent<YouFightManage>().ReturnEffectValue(crd1).ToString();
                        one.transform.Find("cost").GetComponent<TextMeshProUGUI>().text = fightmanager.GetComponent<YouFightManage>().returnCost(crd1).ToString();
                        one.transform.Find("EffectImage").GetComponent<Image>().sprite = fightmanager.GetComponent<YouFightManage>().returnSprite(crd1);
                        one.transform.Find("BaseImage").GetComponent<Image>().sprite = fightmanager.GetComponent<YouFightManage>().returnBase(crd1);
                        fightmanager.GetComponent<YouFightManage>().runningCardsUsed += 1;

                    }
                }
            }
        }
        // Runs on every drop, played or not, and puts the card back at the position saved in
        // Start. It has to come last so the searches above measure from the drop point.
        transform.position = initialPos;
    }
    /// <summary>
    /// Linear scan of active Enemy-tagged objects that keeps the one with the smallest squared
    /// distance to this card. It returns null when no active object has the tag, and on a tie it
    /// keeps the first object found, because the test is strictly less-than.
    /// </summary>
    public GameObject FindClosestEnemy()
    {
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Enemy");
        GameObject closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        foreach (GameObject go in gos)
        {
            Vector3 diff = go.transform.position - position;
            // Squared length gives the same ordering as true distance without a square root, e.g.
            // distances 3 and 4 compare as 9 and 16.
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance)
            {
                closest = go;
                distance = curDistance;
            }
        }
        return closest;
    }
    /// <summary>
    /// Same nearest search over BattlePlayer objects. Its time, health and defence children hold
    /// the player's combat state that DropHandler reads and writes.
    /// </summary>
    public GameObject FindPlayer()
    {
        GameObject[] gos = GameObject.FindGameObjectsWithTag("BattlePlayer");
        GameObject closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        foreach (GameObject go in gos)
        {
            Vector3 diff = go.transform.position - position;
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance)
            {
                closest = go;
                distance = curDistance;
            }
        }
        return closest;
    }
    /// <summary>
    /// Nearest active Card-tagged object other than this card. Because FindGameObjectsWithTag
    /// returns only active objects, cards already hidden after play are never chosen.
    /// </summary>
    public GameObject FindClosestCard()
    {
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Card");
        GameObject closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        foreach (GameObject go in gos)
        {
            // Without this self check, this card, if tagged Card, would always win at distance
            // zero.
            if (go != this.gameObject)
            {
                Vector3 diff = go.transform.position - position;
                float curDistance = diff.sqrMagnitude;
                if (curDistance < distance)
                {
                    closest = go;
                    distance = curDistance;
                }
            }
        }
        return closest;
    }
    /// <summary>
    /// Nearest Manager-tagged object, called once from Start to fill fightmanager.
    /// </summary>
    public GameObject FindManager()
    {
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Manager");
        GameObject closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        foreach (GameObject go in gos)
        {
            Vector3 diff = go.transform.position - position;
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance)
            {
                closest = go;
                distance = curDistance;
            }
        }
        return closest;
    }
    
    
    // Start is called before the first frame update
    void Start()
    {
        // The home position is wherever the card sits when it starts, before any drag.
        initialPos = transform.position;
        OverEnemy = false;
        OverPlayer = false;
        OverCard = false;
        // The manager is looked up once. Update and DropHandler use it directly, so a
        // Manager-tagged object must be active when the card starts.
        fightmanager = FindManager();
    }

    // Update is called once per frame
    public void Update()
    {
        // Polled every frame so the flags match the manager's current UseDef and UseAtk whenever a
        // drop happens.
        AheadFightManage ahd;
        if (fightmanager.TryGetComponent<AheadFightManage>(out ahd))
        {
            CanUseDefence = fightmanager.GetComponent<AheadFightManage>().UseDef;
        }
        else
        {
            // Managers without the Ahead component never block defence cards.
            CanUseDefence = true;
        }
        // Tested separately from the Ahead check, so each permission flag is set on its own from
        // its own component type.
        RoadFightManage rd;
        if (fightmanager.TryGetComponent<RoadFightManage>(out rd))
        {
            CanUseAttack = fightmanager.GetComponent<RoadFightManage>().UseAtk;
        }
        else
        {
            // Managers without the Road component never block attack cards.
            CanUseAttack = true;
        }
        
    }
}
