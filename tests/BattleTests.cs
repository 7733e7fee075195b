/*
 * Battle tests go through Play from the main menu, seed Unity's random state and then load a
 * battle scene directly, giving it a tenth of a second before checking. Most of them turn a dealt
 * card into the card they need by rewriting its "name" text, and set health, defence or time the
 * same way, then drag the card onto a combatant or another card. Results are read back from the
 * texts and Image sprites of the cards, BattlePlayer, the enemy and the discard counter, whose
 * second number is the deck's size.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Seeds 0 and 3 deal, from the 13-card deck: seed 0 the battle's debuff card in the first hand, seed 3 only in the second.
public class BattleTests : Play
{
    static readonly string[] Hand = { "Card1", "Card2", "Card3", "Card4" };

    /// <summary>
    /// The deck callback runs after Play but before the battle loads, so the hand is dealt from the
    /// changed counts; the seed likewise applies to that deal.
    /// </summary>
    void Fight(string scene, int seed, Action<PlayerController> deck = null)
    {
        Run("click Menu Play", "seed " + seed);
        deck?.Invoke(Player);
        Run("scene " + scene, "wait 0.1");
    }

    static string Value(string name, string child) => Text(name, child).text;
    static void Set(string name, string child, string text) => Text(name, child).text = text;
    static string Sprite(string name, string child = null) =>
        (child == null ? Obj(name).transform : Obj(name).transform.Find(child)).GetComponent<Image>().sprite.name;
    static string Named(string card) => Hand.First(c => Value(c, "name") == card);
    void EndTurn() => Run("click EndTurnButton EndTurnClick");

    [Fact]
    public void TheHandIsDrawnFromThePlayersCardsAndTheBattlesDebuff()
    {
        // With no Motivation or Study and one Plan Ahead, the whole deck is four cards: two Hobby
        // Time, Plan Ahead and the debuff. All of it is in hand, so the counter reads 0/4.
        Fight("The Portfolio", 1, p => (p.Motivation, p.Study, p.PlanAhead) = (0, 0, 1));
        Assert.Equal(new[] { "Hobby Time", "Hobby Time", "Plan Ahead", "Time Pressure" }, Hand.Select(c => Value(c, "name")).OrderBy(n => n));
        var hobby = Named("Hobby Time");
        Assert.Equal(("10", "2", "Heal", "Stickynote"), (Value(hobby, "int"), Value(hobby, "cost"), Sprite(hobby, "EffectImage"), Sprite(hobby, "BaseImage")));
        Assert.Equal(("DebuffTime", "DebuffNote"), (Sprite(Named("Time Pressure"), "EffectImage"), Sprite(Named("Time Pressure"), "BaseImage")));
        Assert.Equal("0/4", Value("DiscardPileNum", "DiscardText"));
    }

    [Fact]
    public void TheDiscardCounterCountsUsedCardsAndAShortDeckIsReshuffled()
    {
        Fight("You", 3);
        Assert.Equal("0/13", Value("DiscardPileNum", "DiscardText"));
        EndTurn();
        Assert.Equal("4/13", Value("DiscardPileNum", "DiscardText"));
        Set("Card1", "name", "Study");
        Run("drag Card1 BattlePlayer");
        Assert.Equal("5/13", Value("DiscardPileNum", "DiscardText"));
        EndTurn();
        Assert.Equal("8/13", Value("DiscardPileNum", "DiscardText"));
        // Each end of turn discards what is left in hand: 4, then 1 played plus 3 more make 8.
        // That leaves one card to draw, fewer than a hand, and after the reshuffle the counter is
        // back to 0/13.
        EndTurn();
        Assert.Equal("0/13", Value("DiscardPileNum", "DiscardText"));
    }

    [Fact]
    public void TheTimeDotsAndTheEndTurnGlowFollowThePlayersTime()
    {
        Fight("The Portfolio", 3);
        Assert.Equal(new[] { true, true, true, false }, new[] { "Time1", "Time2", "Time3", "Time4" }.Select(t => Obj(t).activeSelf));
        Assert.Equal("EndTurn", Sprite("EndTurnButton"));
        // Motivation costs one time, so three of them spend the turn's three; Time1 going out and
        // the glowing button mark an empty pool.
        foreach (var card in new[] { "Card1", "Card2", "Card3" })
        {
            Set(card, "name", "Motivation");
            Run("drag " + card + " Portfolio");
        }
        Assert.False(Obj("Time1").activeSelf);
        Assert.Equal("EndTurnGlow", Sprite("EndTurnButton"));
    }

    [Fact]
    public void AttackCardsHitTheEnemyThroughItsDefenceFirst()
    {
        Fight("The Portfolio", 3);
        Set("Card1", "name", "Work Frenzy");
        // Work Frenzy costs two and deals 15: health goes from 120 to 105 and time from 3 to 1.
        Run("drag Card1 Portfolio");
        Assert.Equal(("105", "1"), (Value("Portfolio", "health"), Value("BattlePlayer", "time")));
        Assert.False(Obj("Card1").activeSelf);
        Set("Portfolio", "defence", "3");
        Set("Card2", "name", "Motivation");
        // Motivation's 5 meets the defence of 3 first: defence goes to 0 and only 2 reach health,
        // taking it from 105 to 103.
        Run("drag Card2 Portfolio");
        Assert.Equal(("103", "0", "0"), (Value("Portfolio", "health"), Value("Portfolio", "defence"), Value("BattlePlayer", "time")));
        Assert.Equal("playerAttack", Sprite("BattlePlayer"));
    }

    [Fact]
    public void ACardThatCantBePaidForOrIsDroppedOnTheWrongTargetGoesBack()
    {
        Fight("The Portfolio", 3);
        Set("Card1", "name", "Study");
        Set("Card2", "name", "Motivation");
        Run("drag Card1 Portfolio", "drag Card2 BattlePlayer");
        Set("BattlePlayer", "time", "1");
        Set("Card3", "name", "Work Frenzy");
        Set("Card4", "name", "Hobby Time");
        // Both two-cost cards fail with 1 time, as does Motivation with 0. No wrongly dropped or
        // unpaid card is used: every card stays in hand, Card3 is back in its slot and no number
        // changes.
        Run("drag Card3 Portfolio", "drag Card4 BattlePlayer");
        Set("BattlePlayer", "time", "0");
        Run("drag Card2 Portfolio");
        Assert.All(Hand, c => Assert.True(Obj(c).activeSelf));
        Assert.Equal(new Vector3(1100, 150), Position("Card3"));
        Assert.Equal(("120", "100", "0", "0"), (Value("Portfolio", "health"), Value("BattlePlayer", "health"), Value("BattlePlayer", "defence"), Value("BattlePlayer", "time")));
    }

    [Fact]
    public void DefenceAndHealingCardsHelpThePlayerUpToFullHealth()
    {
        Fight("The Portfolio", 3);
        Set("Card1", "name", "Study");
        Set("Card2", "name", "Solace");
        Set("BattlePlayer", "health", "92");
        // Study adds 10 defence and Solace heals 5, from 92 to 97, together spending the turn's 3
        // time.
        Run("drag Card1 BattlePlayer", "drag Card2 BattlePlayer");
        Assert.Equal(("97", "10", "0"), (Value("BattlePlayer", "health"), Value("BattlePlayer", "defence"), Value("BattlePlayer", "time")));
        Set("BattlePlayer", "time", "4");
        Set("Card3", "name", "Hobby Time");
        Set("Card4", "name", "Solace");
        // Hobby Time heals 10, but 97 stops at the 100 maximum, and the same cap holds for Solace
        // from 98 below.
        Run("drag Card3 BattlePlayer");
        Assert.Equal("100", Value("BattlePlayer", "health"));
        Set("BattlePlayer", "health", "98");
        Run("drag Card4 BattlePlayer");
        Assert.Equal(("100", "0"), (Value("BattlePlayer", "health"), Value("BattlePlayer", "time")));
    }

    [Fact]
    public void PlanAheadGivesTwoMoreTimeNextTurn()
    {
        Fight("You", 3);
        Set("Card1", "name", "Plan Ahead");
        Run("drag Card1 BattlePlayer");
        Assert.Equal("2", Value("BattlePlayer", "time"));
        EndTurn();
        Assert.Equal("5", Value("BattlePlayer", "time"));
    }

    [Fact]
    public void SupportNetworkDiscardsTheDebuffCardAndUndoesIt()
    {
        Fight("The Portfolio", 0);
        var pressure = Named("Time Pressure");
        var others = Hand.Where(c => c != pressure).ToArray();
        var support = others[0];
        var place = Position(support);
        Set(support, "name", "Support Network");
        // The two Study cards use two of the three time, so Support Network's cost of one leaves
        // the turn's time at 0.
        foreach (var card in others.Skip(1))
        {
            Set(card, "name", "Study");
            Run("drag " + card + " BattlePlayer");
        }
        Run("drag " + support + " " + pressure);
        Assert.False(Obj(pressure).activeSelf);
        Assert.False(Obj(support).activeSelf);
        Assert.Equal("0", Value("BattlePlayer", "time"));
        EndTurn();
        // With the debuff discarded, the next turn starts with the full 3, against 2 when Time
        // Pressure stays in hand as in the Portfolio task test.
        Assert.Equal("3", Value("BattlePlayer", "time"));
        Assert.Equal(place, Position(support));
    }

    [Fact]
    public void ProductiveWeekRedrawsItselfAndTheCardItIsDroppedOn()
    {
        Fight("What Lies Ahead", 3);
        Set("Card1", "name", "Productive Week");
        Set("Card1", "int", "old");
        Set("Card2", "int", "old");
        // Dropped on Card2, Productive Week redraws both slots without spending time, and the two
        // used cards count as discarded, 2/13; Card1 stays in its slot at (600, 150).
        Run("drag Card1 Card2");
        Assert.NotEqual("old", Value("Card1", "int"));
        Assert.NotEqual("old", Value("Card2", "int"));
        Assert.Equal(new Vector3(600, 150), Position("Card1"));
        Assert.Equal(("3", "2/13"), (Value("BattlePlayer", "time"), Value("DiscardPileNum", "DiscardText")));
        EndTurn();
        Set("Card1", "name", "Productive Week");
        Run("drag Card1 Card2");
        Set("Card3", "name", "Productive Week");
        Set("Card4", "int", "old");
        // The deck runs short during these redraws, so the counter restarts after a reshuffle and
        // ends at 1/13.
        Run("drag Card3 Card4");
        Assert.NotEqual("old", Value("Card4", "int"));
        Assert.Equal("1/13", Value("DiscardPileNum", "DiscardText"));
    }

    [Fact]
    public void EndingTheTurnLetsTheEnemyActAndDealsANewHand()
    {
        Fight("You", 3);
        Set("Card1", "name", "Study");
        Set("Card2", "name", "Motivation");
        // The press at (1750, 150) ends the turn, as the new hand and the 4/13 count show. You's 5
        // damage is taken by Study's 10 defence, so health stays 100, and that defence is gone by
        // the next turn.
        Run("drag Card1 BattlePlayer", "drag Card2 You", "mouse 0 1750 150");
        Assert.Equal(("100", "0", "3"), (Value("BattlePlayer", "health"), Value("BattlePlayer", "defence"), Value("BattlePlayer", "time")));
        Assert.Equal("145", Value("You", "health"));
        Assert.All(Hand, c => Assert.True(Obj(c).activeSelf));
        Assert.Equal("4/13", Value("DiscardPileNum", "DiscardText"));
    }

    [Fact]
    public void ThePortfolioSpawnsTasksThatAlternateAttackAndDefence()
    {
        Fight("The Portfolio", 0);
        // Each new task appears with 15 health as the Portfolio loses 15: 120, 105, 90, 75, then
        // 60 when Task2 comes back. Time is 2 with Time Pressure left in the seed-0 hand.
        EndTurn();
        Assert.Equal(("15", "105", "2"), (Value("Task1", "health"), Value("Portfolio", "health"), Value("BattlePlayer", "time")));
        Assert.False(Obj("Task2").activeSelf);
        // The tasks take turns attacking for 4 and guarding with 4 defence; the player's loss
        // grows to 8, from 92 to 84, once more tasks are out.
        EndTurn();
        Assert.Equal(("96", "4", "90"), (Value("BattlePlayer", "health"), Value("Task1", "defence"), Value("Portfolio", "health")));
        Assert.True(Obj("Task2").activeSelf);
        EndTurn();
        Assert.Equal(("92", "0", "4", "75"), (Value("BattlePlayer", "health"), Value("Task1", "defence"), Value("Task2", "defence"), Value("Portfolio", "health")));
        Assert.True(Obj("Task3").activeSelf);
        EndTurn();
        Assert.Equal(("84", "7"), (Value("BattlePlayer", "health"), Value("Portfolio", "defence")));
        Set("Task2", "health", "0");
        Run("wait 0.1");
        Assert.False(Obj("Task2").activeSelf);
        EndTurn();
        Assert.Equal(("15", "60"), (Value("Task2", "health"), Value("Portfolio", "health")));
    }

    [Fact]
    public void WhatLiesAheadKeepsItsDefenceUntilTheUnknownOpensItsEyes()
    {
        Fight("What Lies Ahead", 3);
        EndTurn();
        Assert.Equal(("5", "100"), (Value("WLA", "defence"), Value("BattlePlayer", "health")));
        // Reloading the battle under seed 0 and running 0.6 s of frames brings the WLAEyes state
        // that the rest of the test checks.
        Run("seed 0", "scene What Lies Ahead", "wait 0.6");
        Assert.Equal("WLAEyes", Sprite("WLA"));
        EndTurn();
        Assert.Equal("0", Value("WLA", "defence"));
        // With the eyes open, the end of turn takes the enemy's defence to 0 and Study leaves the
        // player's defence at 0; the next hit then takes 15.
        Set("Card1", "name", "Study");
        Run("drag Card1 BattlePlayer");
        Assert.Equal(("0", "3"), (Value("BattlePlayer", "defence"), Value("BattlePlayer", "time")));
        EndTurn();
        Assert.Equal(("85", "5"), (Value("BattlePlayer", "health"), Value("WLA", "defence")));
    }

    [Fact]
    public void TheOrdealHitsTwiceThenHealsTheRoadWhichBringsItBack()
    {
        Fight("The Long Road", 0);
        // The Ordeal hits for 7 twice, from 100 to 93 to 86, then shows a heal of 50.
        EndTurn();
        Assert.Equal("93", Value("BattlePlayer", "health"));
        EndTurn();
        Assert.Equal(("86", "50"), (Value("BattlePlayer", "health"), Value("Ordeal", "heal")));
        Assert.True(Obj("Ordeal").transform.Find("heal").gameObject.activeSelf);
        Set("The Long Road", "health", "70");
        // The heal goes to the road, not the player: 70 plus 50 is held at 100.
        EndTurn();
        Assert.Equal(("86", "100"), (Value("BattlePlayer", "health"), Value("The Long Road", "health")));
        Set("Ordeal", "health", "0");
        Run("wait 0.5");
        Assert.False(Obj("Ordeal").activeSelf);
        EndTurn();
        EndTurn();
        Assert.Equal("86", Value("BattlePlayer", "health"));
        EndTurn();
        Assert.True(Obj("Ordeal").activeSelf);
        Assert.Equal("15", Value("Ordeal", "health"));
    }

    [Fact]
    public void IsolationMakesAttackCardsUselessNextTurn()
    {
        Fight("The Long Road", 0);
        Set("Card1", "name", "Motivation");
        Run("drag Card1 The Long Road");
        Assert.Equal(("95", "RoadDamaged"), (Value("The Long Road", "health"), Sprite("The Long Road")));
        EndTurn();
        Set("Card1", "name", "Motivation");
        // After the Isolation turn the same Motivation does nothing: health stays 95, no time is
        // spent and the card stays in hand.
        Run("drag Card1 The Long Road");
        Assert.Equal(("95", "3"), (Value("The Long Road", "health"), Value("BattlePlayer", "time")));
        Assert.True(Obj("Card1").activeSelf);
    }

    [Fact]
    public void YouHitsFiveTenFifteenAndDoubtAddsTenUnlessDiscarded()
    {
        Fight("You", 3);
        Assert.Equal("5", Value("You", "damage"));
        EndTurn();
        Assert.Equal(("95", "10"), (Value("BattlePlayer", "health"), Value("You", "damage")));
        var doubt = Named("Doubt");
        var support = Hand.First(c => c != doubt);
        Set(support, "name", "Support Network");
        // Support Network dropped on Doubt discards it, so the next hit is You's own 10, from 95
        // to 85.
        Run("drag " + support + " " + doubt);
        EndTurn();
        Assert.Equal(("85", "15"), (Value("BattlePlayer", "health"), Value("You", "damage")));
        EndTurn();
        Assert.Equal(("70", "5"), (Value("BattlePlayer", "health"), Value("You", "damage")));
        // Under seed 0, Doubt is in the first hand and stays there, adding 10 to the first hit of
        // 5, so health goes from 100 to 85.
        Run("seed 0", "scene You", "wait 0.1");
        EndTurn();
        Assert.Equal("85", Value("BattlePlayer", "health"));
    }

    [Theory]
    [InlineData("The Portfolio", "Portfolio", "Level 2", "Level 1 Home")]
    [InlineData("What Lies Ahead", "WLA", "Level 3", "Level 2")]
    [InlineData("The Long Road", "The Long Road", "Level 4", "Level 3")]
    [InlineData("You", "You", "Win", "Level 4")]
    public void WinningLoadsTheNextSceneAndLosingTheLastLevel(string battle, string enemy, string next, string back)
    {
        Fight(battle, 3);
        // Health 0 sends the player back to the level before the battle. After the reload, a win
        // at 60 health loads the next scene and keeps 60 in the player's stats.
        Set("BattlePlayer", "health", "0");
        Run("wait 0.1");
        Assert.Equal(back, Scene);
        Run("scene " + battle, "wait 0.1");
        Set("BattlePlayer", "health", "60");
        Set(enemy, "health", "0");
        Run("wait 1.1");
        Assert.Equal(next, Scene);
        Assert.Equal(60, Player.Health);
    }
}
