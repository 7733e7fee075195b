// The scenes, built in code where the editor's scene files would hold them (there are none here): each scene's
// objects with the game's scripts on them, and every field that the scripts use set. Sprites are blank placeholders.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register maps each scene name to a builder that EngineHost.Load runs; Wake returns at once while
/// a builder runs, so the fields that Set fills here are in place before Load sends Awake to each
/// root object.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Battle sets this before it builds any part, and Part parents every battle object under it,
    /// so Part and Enemy only work after Battle has set it.
    /// </summary>
    static GameObject canvas;

    public static void Register()
    {
        EngineHost.Scenes["Main Menu"] = () => Obj("Menu").AddComponent<MenuUI>();
        EngineHost.Scenes["Win"] = () => Obj("Menu").AddComponent<MenuUI>();
        EngineHost.Scenes["Level 1 Home"] = LevelOne;
        EngineHost.Scenes["Level 2"] = LevelTwo;
        EngineHost.Scenes["Level 3"] = () =>
        {
            // The camera starts at (50, -5) and is held to x 45 to 60 and y -8 to -2.
            Overworld(50, -5, 45, 60, -8, -2);
            Progress(Obj("Progress", 60, -5));
        };
        // This scene is dialogue only: there is no Overworld, so it has no player, camera or pause
        // menu.
        EngineHost.Scenes["Level 4"] = () => Dialogue<Lvl4DialogueManag>(Obj("TextPanel"), "The road is behind you.", "One more fight: yourself.");
        EngineHost.Scenes["The Portfolio"] = () => Battle<PortfolioFightManage>(() =>
        {
            Enemy("Portfolio", 1300, 600, 300, "120", "0");
            // The three tasks sit at x 1650 and y 900, 600 and 300, inactive. Live leaves them
            // out, so they get no Awake, Start, Update or overlaps until activated. Battle's field
            // fill still finds them, since Objects includes inactive objects.
            for (int i = 1; i <= 3; i++) Enemy("Task" + i, 1650, 1200 - 300 * i, 150, "0", "0", "attack=4", "AtkIMG").SetActive(false);
        });
        EngineHost.Scenes["What Lies Ahead"] = () => Battle<AheadFightManage>(() => Enemy("WLA", 1300, 600, 300, "150", "5"));
        EngineHost.Scenes["The Long Road"] = () => Battle<RoadFightManage>(() =>
        {
            Enemy("The Long Road", 1300, 600, 300, "100", "0");
            Enemy("Ordeal", 1650, 600, 150, "15", "0", "attack=7", "heal=50", "AtkIMG", "HealIMG");
        });
        EngineHost.Scenes["You"] = () => Battle<YouFightManage>(() => Enemy("You", 1300, 600, 300, "150", "0", "damage=5"));
    }

    static void LevelOne()
    {
        Overworld(50, 2, 45, 60, -3, 6);
        // The box and the closer below are both handed this panel, so all three work on one
        // object.
        var panel = Obj("TextPanel", tag: "Dialogue");
        Dialogue<DialogueManager>(panel, "Home again, and the portfolio is due.", "Fred might know where to start.");
        Set(Obj("Box", 47, 2).AddComponent<OneTimeDialogue>(), ("TextPanel", panel));
        var cards = Obj("CardCollUI");
        cards.AddComponent<CardCollectionUI>();
        cards.SetActive(false);
        Set(Obj("Closer").AddComponent<DialogueCloser>(), ("TextPanel", panel), ("CardCollUI", cards));
        var fred = Obj("Fred", 53, 5, tag: "NPC");
        fred.AddComponent<Collider2D>().size = new Vector2(1, 2);
        fred.AddComponent<SpriteRenderer>();
        fred.AddComponent<TextureLayering>();
        // A prefab stays out of Objects and gets no Awake, so speech and thanks are only
        // templates. Clone copies them with their fields and points references inside the copy at
        // the copy's own parts.
        var speech = EngineHost.Prefab("Speech");
        Dialogue<DialogueManager>(Obj("Panel", parent: speech, tag: "Dialogue"), "Fred: Start with what you already know.");
        var thanks = EngineHost.Prefab("Thanks");
        thanks.AddComponent<ThanksDialogue>();
        Text(thanks, "Text", "Thanks!");
        Set(fred.AddComponent<NPC1>(), ("SpeechInteraction", speech.AddComponent<Canvas>()), ("thanksInteraction", thanks));
        Progress(Obj("Progress", 65, 2));
    }

    static void LevelTwo()
    {
        Overworld(-2, 0, -5, 20, -5, 5);
        var panel = Obj("TextPanel", tag: "Dialogue");
        Dialogue<DialogueManager>(panel, "Trasha: Nobody knows what lies ahead.", "Trasha: Go and see for yourself.");
        var trasha = Obj("Trasha", 6, 0, tag: "NPC");
        trasha.AddComponent<NPC1>();
        // Here the exit is a prefab, not a scene object, so its trigger takes part in overlaps
        // only once a copy is made.
        var progress = EngineHost.Prefab("Progress");
        Progress(progress);
        Set(trasha.AddComponent<Lvl2Dialogue>(), ("TextPanel", panel), ("Progress", progress));
    }

    // What every level has: the GameManager with the Player prefab, the camera and the pause menu.
    static void Overworld(float x, float y, float left, float right, float bottom, float top)
    {
        // The player is a prefab, so GameManager holds a template that takes part in the frame
        // only once copied.
        var player = EngineHost.Prefab("Player");
        player.tag = "Player";
        Set(player.AddComponent<PlayerController>(), ("speed", 0f), ("animator", player.AddComponent<Animator>()));
        player.AddComponent<Collider2D>();
        player.AddComponent<SpriteRenderer>();
        Set(Obj("GameManager", tag: "GameManager").AddComponent<GameManager>(), ("Player", player));
        var camera = Obj("Main Camera", tag: "MainCamera");
        camera.transform.position = new Vector3(x, y, -10);
        camera.AddComponent<Camera>();
        Set(camera.AddComponent<CamController>(), ("leftLimit", left), ("rightLimit", right), ("bottomLimit", bottom), ("topLimit", top));
        var pause = Obj("PauseMenu");
        var menu = Obj("PauseMenuUI", parent: pause);
        menu.SetActive(false);
        Set(pause.AddComponent<Pause_Menu>(), ("PauseMenuUI", menu));
    }

    // The trigger that opens the level's card choice.
    static void Progress(GameObject progress)
    {
        // The trigger is a 2 by 10 box centred on the object. At (65, 2) it covers x 64 to 66 and
        // y -3 to 7. It overlaps the player's default 1 by 1 box while their centres are under 1.5
        // apart in x and under 5.5 in y. Because isTrigger is set, the host sends OnTrigger
        // messages rather than OnCollision ones.
        var trigger = progress.AddComponent<Collider2D>();
        trigger.size = new Vector2(2, 10);
        trigger.isTrigger = true;
        Set(progress.AddComponent<TransitionToCardBattle>(),
            ("UIPortfolio", Choice("UIPortfolio", "PlanAhead", "ProdWeek", "ReAssurance", "WorkFrenzy", "Continue")),
            ("UILiesAhead", Choice("UILiesAhead", "SupportNetwork", "Reject", "Continue")),
            ("UILongRoad", Choice("UILongRoad", "Continue")));
    }

    static GameObject Choice(string name, params string[] buttons)
    {
        var choice = EngineHost.Prefab(name);
        choice.AddComponent<Canvas>();
        choice.AddComponent<MenuUI>();
        foreach (var button in buttons) Obj(button, parent: choice).AddComponent<MenuUI>();
        // Of the three choices only UIPortfolio has a WorkFrenzy child, so only that one gets
        // Button and DisableButton; Find gives null for the others.
        var frenzy = choice.transform.Find("WorkFrenzy");
        if (frenzy != null)
        {
            frenzy.gameObject.AddComponent<Button>();
            frenzy.gameObject.AddComponent<DisableButton>();
        }
        return choice;
    }

    /// <summary>
    /// T must declare fields named text, lines, textspeed and NPCTalk. The text sits on a child
    /// named Text and starts empty.
    /// </summary>
    static void Dialogue<T>(GameObject panel, params string[] lines) where T : MonoBehaviour, new() =>
        Set(panel.AddComponent<T>(), ("text", Text(panel, "Text", "")), ("lines", lines), ("textspeed", 0.05f), ("NPCTalk", panel.AddComponent<AudioSource>()));

    static void Battle<T>(Action enemies) where T : MonoBehaviour, new()
    {
        var camera = Obj("Main Camera", tag: "MainCamera");
        camera.transform.position = new Vector3(960, 540, -10);
        var view = camera.AddComponent<Camera>();
        // A half-height of 540 on the stub's 1080-pixel screen gives one world unit per pixel.
        // Centred at (960, 540), the view spans 0 to 1920 by 0 to 1080, so the positions below are
        // screen pixels.
        view.orthographicSize = 540;
        canvas = Obj("Canvas");
        canvas.AddComponent<Canvas>().worldCamera = view;
        var manager = Obj("Manager", tag: "Manager");
        var fight = Set(manager.AddComponent<T>(), ("SFX", manager.AddComponent<AudioSource>()));
        Part("BattlePlayer", 400, 600, 250, "BattlePlayer", "health=100", "defence=0", "time=3", "HealthIMG", "DefenceIMG");
        // The cards sit at x 600, 850, 1100 and 1350. Their name, int and cost texts start empty,
        // since "name=" splits into "name" and an empty string.
        for (int i = 1; i <= 4; i++)
            Set(Part("Card" + i, 350 + 250 * i, 150, 200, "Card", "name=", "int=", "cost=", "EffectImage", "BaseImage").AddComponent<CardPrefabScript>(),
                ("canvas", canvas.GetComponent<Canvas>()));
        for (int i = 1; i <= 9; i++) Part("Time" + i, 50 + 60 * i, 1000, 0, "Untagged");
        Part("DiscardPileNum", 150, 150, 0, "Untagged", "DiscardText=");
        Set(Part("EndTurnButton", 1750, 150, 150, "Untagged").AddComponent<EndTurn>(), ("fightManager", manager));
        // The enemies are built last, because Enemy goes through Part, which needs the canvas set
        // above.
        enemies();
        // Each public Sprite field of T gets a sprite named after the field. Each public
        // GameObject field gets the scene object of the same name, inactive ones included; the
        // field Road takes The Long Road. First throws if no object matches.
        foreach (var field in typeof(T).GetFields())
            if (field.FieldType == typeof(Sprite)) field.SetValue(fight, new Sprite(field.Name));
            else if (field.FieldType == typeof(GameObject))
                field.SetValue(fight, EngineHost.Objects.First(g => g.name == (field.Name == "Road" ? "The Long Road" : field.Name)));
    }

    static GameObject Enemy(string name, float x, float y, float size, string health, string defence, params string[] more) =>
        Part(name, x, y, size, "Enemy", new[] { "health=" + health, "defence=" + defence, "HealthIMG", "DefenceIMG" }.Concat(more).ToArray());

    // A battle object under the canvas with its image and, where size is given, its box; each child is a text
    // ("name=text") or an image.
    static GameObject Part(string name, float x, float y, float size, string tag, params string[] children)
    {
        var part = Obj(name, x, y, canvas, tag);
        part.AddComponent<Image>().sprite = new Sprite(name);
        if (size > 0) part.AddComponent<Collider2D>().size = new Vector2(size, size);
        foreach (var child in children)
            if (child.Contains('=')) Text(part, child.Split('=')[0], child.Split('=')[1]);
            else Obj(child, parent: part).AddComponent<Image>().sprite = new Sprite(child);
        return part;
    }

    static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged")
    {
        var obj = new GameObject(name) { tag = tag };
        // The parent's world position is not kept, so x and y are local: a card at x 600 sits 600
        // to the right of the canvas.
        obj.transform.SetParent(parent == null ? null : parent.transform, false);
        obj.transform.localPosition = new Vector3(x, y, 0);
        return obj;
    }

    static TextMeshProUGUI Text(GameObject parent, string name, string text)
    {
        var component = Obj(name, parent: parent).AddComponent<TextMeshProUGUI>();
        component.text = text;
        return component;
    }

    // Sets fields as a scene file would, private [SerializeField] ones too.
    static T Set<T>(T target, params (string name, object value)[] fields)
    {
        // The field is looked up on the runtime type, so a private field declared only in a base
        // class is not found. A name with no field makes GetField give null, and SetValue then
        // throws.
        foreach (var (name, value) in fields)
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        return target;
    }
}
