/*
 * Overworld tests give the scenes typed commands: button-1 presses walk the player, button-0
 * presses advance dialogue or talk to NPCs, and clicks reach UI buttons by object and method. Most
 * start from Home, past the two-line intro of Level 1 Home, where the player stands at (50, 2).
 * The tests check world positions, animator floats, sorting layers, AudioSource playback,
 * Time.timeScale and printed output; "(Clone)" names mark objects made at run time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OverworldTests : Play
{
    // Level 1 Home with its intro read and closed.
    void Home() => Run("click Menu Play", "wait 2", "mouse 0 40 0", "wait 2", "mouse 0 40 0");

    [Fact]
    public void ThePlayerSpawnsInEachLevelAndIsCarriedOverAlone()
    {
        Run("click Menu Play", "wait 0.1");
        var player = GameObject.FindWithTag("Player");
        Assert.Equal(new Vector3(50, 2), player.transform.position);
        // The right press at (66, 2) walks into Progress, whose Continue button leads into the
        // first battle before Level 2 is loaded directly.
        Run("wait 2", "mouse 0 40 0", "wait 2", "mouse 0 40 0", "mouse 1 66 2", "wait 3", "click Continue ContinueToBattleP");
        Run("scene Level 2", "wait 1");
        Assert.Same(player, GameObject.FindWithTag("Player"));
        Assert.Equal(new Vector3(-2, 0), player.transform.position);
        Run("scene Level 3", "wait 0.1");
        Assert.Equal(new Vector3(50, -5), player.transform.position);
        Run("scene Level 1 Home", "wait 0.1");
        // Back in Level 1 Home there is still exactly one Player-tagged object, the carried one.
        Assert.Same(player, Assert.Single(GameObject.FindGameObjectsWithTag("Player")));
    }

    [Fact]
    public void ARightClickWalksThePlayerThereAndStops()
    {
        Home();
        Run("mouse 1 55 2");
        var animator = Player.animator;
        // Walking right from (50, 2), the player faces (1, 0) at speed 8.5, is partway after 0.3
        // s, and after a second stands exactly on the target with speed 0.
        Assert.Equal((1f, 0f, 8.5f), (animator.GetFloat("Horizontal"), animator.GetFloat("Vertical"), animator.GetFloat("Speed")));
        Run("wait 0.3");
        Assert.InRange(Player.transform.position.x, 52, 54);
        Run("wait 1");
        Assert.Equal(new Vector3(55, 2), Player.transform.position);
        Assert.Equal(0, animator.GetFloat("Speed"));
    }

    [Theory]
    [InlineData(-5, 1, -1, 0)]
    [InlineData(5, -1, 1, 0)]
    [InlineData(2, 5, 0, 1)]
    [InlineData(-2, -5, 0, -1)]
    public void TheWalkFacesTheWayOfTheAngle(float dx, float dy, float horizontal, float vertical)
    {
        Home();
        // Targets are offsets from (50, 2); the larger offset picks the facing, so (2, 5) faces up
        // and (-5, 1) faces left.
        Run($"mouse 1 {50 + dx} {2 + dy}");
        Assert.Equal((horizontal, vertical), (Player.animator.GetFloat("Horizontal"), Player.animator.GetFloat("Vertical")));
    }

    [Fact]
    public void NoWalkingWhileADialogueIsUp()
    {
        Run("click Menu Play", "wait 0.1", "mouse 1 55 2", "wait 1");
        // The press comes while the intro is still open, so after a second the player has not
        // moved.
        Assert.Equal(new Vector3(50, 2), Player.transform.position);
    }

    [Fact]
    public void TheCameraFollowsWithinItsLimitsAndFredIsLayeredByThePlayer()
    {
        Home();
        var fred = Obj("Fred").GetComponent<SpriteRenderer>();
        Assert.Equal("NPC", fred.sortingLayerName);
        // Above Fred at (53, 8), the player puts him on the "Infront Player" layer and pulls the
        // camera above y 2. Walking toward (35, -5), the camera stops at (45, -3).
        Run("mouse 1 53 8", "wait 1");
        Assert.Equal("Infront Player", fred.sortingLayerName);
        Assert.True(Position("Main Camera").y > 2);
        Run("mouse 1 35 -5", "wait 6");
        Assert.Equal((45f, -3f), (Position("Main Camera").x, Position("Main Camera").y));
    }

    [Fact]
    public void TheIntroTypesAtItsSpeedAndClicksCompleteAndAdvanceIt()
    {
        Run("click Menu Play", "wait 0.5");
        var text = Text("TextPanel", "Text");
        var talk = Obj("TextPanel").GetComponent<AudioSource>();
        var lines = Obj("TextPanel").GetComponent<DialogueManager>().lines;
        // After 0.5 s about ten characters of the first line are typed, with the talk sound on. A
        // press shows the whole line and silences it, the next press starts line two, which
        // finishes by itself within 2 s, and a third press closes the panel.
        Assert.InRange(text.text.Length, 9, 11);
        Assert.StartsWith(text.text, lines[0]);
        Assert.True(talk.isPlaying);
        Run("mouse 0 40 0");
        Assert.Equal(lines[0], text.text);
        Assert.False(talk.isPlaying);
        Run("mouse 0 40 0");
        Assert.True(talk.isPlaying);
        Assert.StartsWith(text.text, lines[1]);
        Run("wait 2");
        Assert.Equal(lines[1], text.text);
        Assert.False(talk.isPlaying);
        Run("mouse 0 40 0");
        Assert.False(Obj("TextPanel").activeSelf);
    }

    [Fact]
    public void ClosingTheIntroClearsTheBoxAndShowsTheCardCollection()
    {
        Run("click Menu Play", "wait 0.1");
        Assert.NotNull(Obj("Box"));
        Assert.False(Obj("CardCollUI").activeSelf);
        Run("wait 2", "mouse 0 40 0", "wait 2", "mouse 0 40 0", "wait 0.1");
        Assert.Null(Obj("Box"));
        Assert.True(Obj("CardCollUI").activeSelf);
    }

    [Fact]
    public void ClosingTrashasDialogueLeavesTheWayToBattleWhereSheStood()
    {
        Run("click Menu Play", "scene Level 2", "wait 2", "mouse 0 0 0", "wait 2");
        Assert.NotNull(Obj("Trasha"));
        Run("mouse 0 0 0", "wait 0.1");
        Assert.Null(Obj("Trasha"));
        Assert.Equal(new Vector3(6, 0), Position("Progress(Clone)"));
    }

    [Fact]
    public void TalkingToFredOpensHisSpeechThenAThanksThatGoesAway()
    {
        Home();
        Run("mouse 0 53 5", "wait 0.1");
        Assert.True(Obj("Speech(Clone)").transform.Find("Panel").gameObject.activeSelf);
        Run("wait 3", "mouse 0 40 0", "mouse 0 53 5");
        // The first press on Fred opens his speech; after it is closed, pressing on him again
        // opens a thanks at (53, 11), which is removed within 3.1 s.
        Assert.Equal(new Vector3(53, 11), Position("Thanks(Clone)"));
        Run("wait 3.1");
        Assert.Null(Obj("Thanks(Clone)"));
    }

    [Fact]
    public void ClicksOnNothingOnFredFromAfarOrDuringADialogueOpenNothing()
    {
        Run("click Menu Play", "wait 0.1", "mouse 0 53 5");
        Run("wait 2", "mouse 0 40 0", "wait 2", "mouse 0 40 0", "mouse 0 45 -2");
        Run("mouse 1 43 2", "wait 3", "mouse 0 53 5");
        Assert.Null(Obj("Speech(Clone)"));
        // Five left presses come before the last one, all printing "Not an NPC": three during the
        // intro, one on open ground and one on Fred from x 43. From x 46 the same press reaches
        // him.
        Assert.Equal(5, output.ToString().Split('\n').Count(l => l == "Not an NPC"));
        Run("mouse 1 46 2", "wait 3", "mouse 0 53 5");
        Assert.NotNull(Obj("Speech(Clone)"));
    }

    [Fact]
    public void WalkingIntoProgressFreezesTimeAndOffersThePortfolioCards()
    {
        Home();
        Run("mouse 1 66 2", "wait 3");
        // Reaching (66, 2) stops time and opens the Portfolio card choice; collecting all four
        // cards leaves only Continue in it, and the battle deck grows from 13 to 17.
        Assert.Equal(0, Time.timeScale);
        Run("click PlanAhead CollectPlanAhead", "click ProdWeek CollectProdWeek", "click ReAssurance CollectReAssurance", "click WorkFrenzy CollectWorkFrenzy");
        Assert.Equal((1, 1, 1, 1), (Player.PlanAhead, Player.ProductiveWeek, Player.Reasssurance, Player.WorkFrenzy));
        Assert.Equal("Continue", Assert.Single(Obj("UIPortfolio(Clone)").transform.Cast<Transform>()).gameObject.name);
        Run("click Continue ContinueToBattleP", "wait 0.1");
        Assert.Equal("The Portfolio", Scene);
        Assert.Equal("0/17", Text("DiscardPileNum", "DiscardText").text);
    }

    [Fact]
    public void ADisabledButtonTakesNoClickAndTheCardChoiceReturnsOrCloses()
    {
        Home();
        // Collect after disableButton is turned away by the Button's interactable check, so
        // WorkFrenzy stays 0; "click UIPortfolio" finds the copy through the "(Clone)" name
        // fallback.
        Run("mouse 1 66 2", "wait 3", "click WorkFrenzy disableButton", "click WorkFrenzy CollectWorkFrenzy");
        Assert.False(Obj("WorkFrenzy").GetComponent<Button>().interactable);
        Assert.Equal(0, Player.WorkFrenzy);
        Run("click UIPortfolio Return");
        Assert.Null(Obj("UIPortfolio(Clone)"));
        Assert.Equal(1, Time.timeScale);
        // Return restores time; reopening the choice and pressing close removes it too, but leaves
        // time at 0.
        Run("mouse 1 60 2", "wait 1", "mouse 1 66 2", "wait 1", "click UIPortfolio close");
        Assert.Null(Obj("UIPortfolio(Clone)"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void LevelTwoOffersSupportNetworkOrRejectAndLevelThreeLeadsOnToTheLongRoad()
    {
        Run("click Menu Play", "scene Level 2", "wait 2", "mouse 0 0 0", "wait 2", "mouse 0 0 0", "mouse 1 8 0", "wait 2");
        Run("click SupportNetwork CollectSupportNetwork", "click Reject Reject");
        Assert.Equal(1, Player.SupportNetwork);
        Assert.Null(Obj("Reject"));
        Run("click Continue ContinueToBattleW");
        Assert.Equal("What Lies Ahead", Scene);
        Run("scene Level 3", "mouse 1 61 -5", "wait 2");
        Assert.NotNull(Obj("UILongRoad(Clone)"));
        Run("click Continue ContinueToBattleT");
        Assert.Equal("The Long Road", Scene);
    }

    [Fact]
    public void EscapePausesAndResumesAndMenuLeavesWithTimeRunning()
    {
        // Escape toggles PauseMenuUI and timeScale between 0 and 1; Menu leaves with time running,
        // and pausing still works after playing again.
        Run("click Menu Play", "key Escape");
        Assert.True(Obj("PauseMenuUI").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Run("key Escape");
        Assert.False(Obj("PauseMenuUI").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Run("key Escape", "click PauseMenu Resume");
        Assert.False(Obj("PauseMenuUI").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Run("key Escape", "click PauseMenu Menu");
        Assert.Equal("Main Menu", Scene);
        Assert.Equal(1, Time.timeScale);
        Run("click Menu Play", "key Escape");
        Assert.True(Obj("PauseMenuUI").activeSelf);
    }

    [Fact]
    public void LevelFoursDialogueTypesOutAndLeadsIntoTheLastBattle()
    {
        Run("click Menu Play", "scene Level 4", "wait 0.5");
        var text = Text("TextPanel", "Text");
        var lines = Obj("TextPanel").GetComponent<Lvl4DialogueManag>().lines;
        Assert.InRange(text.text.Length, 9, 11);
        Assert.True(Obj("TextPanel").GetComponent<AudioSource>().isPlaying);
        Run("mouse 0 0 0");
        Assert.Equal(lines[0], text.text);
        // After the second line Level 4 is still loaded; the third press moves on to the You
        // battle.
        Run("mouse 0 0 0", "wait 2");
        Assert.Equal("Level 4", Scene);
        Run("mouse 0 0 0");
        Assert.Equal("You", Scene);
    }
}
