// The host's part, as the Unity player would do it: starts in "Main Menu" and plays the game from typed
// commands, one a line, each running at least one frame (see README.md for the commands).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game
{
    public static void Main()
    {
        var game = new Game();
        // The loop checks EngineHost.quit before reading, so a command that sets it stops the game
        // before another line is read; the end of input stops it as well.
        string line;
        while (!EngineHost.quit && (line = Console.ReadLine()) != null) game.Run(line);
    }

    public Game()
    {
        Scenes.Register();
        EngineHost.Reset();
        EngineHost.SceneLoaded = name => Console.WriteLine("scene: " + name);
        // LoadScene only records the pending scene, so the frame that follows is what brings Main
        // Menu in; the SceneLoaded handler is set before that frame so the first load can be
        // printed too.
        SceneManager.LoadScene("Main Menu");
        EngineHost.Frame();
    }

    public void Run(string line)
    {
        // Runs of spaces count as one and a blank line does nothing; rest rejoins every word after
        // the command with single spaces, so "scene Level 1 Home" loads "Level 1 Home".
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string rest = string.Join(' ', words.Skip(1));
        try
        {
            switch (words[0])
            {
                // The last word is the method and the words between are the object's name, so
                // "click UIPortfolio Return" calls Return on UIPortfolio; a bare "click" makes the
                // slice throw an ArgumentOutOfRangeException, which is caught below as a bad
                // command.
                case "click": Click(string.Join(' ', words[1..^1]), words[^1]); break;
                // Button number, then x and y, with z left 0; the press is made before that frame
                // runs.
                case "mouse": Frame(() => EngineHost.Press(int.Parse(words[1]), new Vector3(Number(words[2]), Number(words[3])))); break;
                case "key": Frame(() => EngineHost.Press(Enum.Parse<KeyCode>(words[1]))); break;
                case "drag": Drag(words[1], string.Join(' ', words[2..])); break;
                // Seconds become whole frames, rounded to the nearest count and never fewer than
                // one, so "wait 0" and a negative time still run a frame.
                case "wait": for (int i = Math.Max(1, (int)Math.Round(Number(words[1]) / EngineHost.FrameTime)); i > 0; i--) EngineHost.Frame(); break;
                case "scene": Frame(() => SceneManager.LoadScene(rest)); break;
                case "seed": Frame(() => UnityEngine.Random.InitState(int.Parse(words[1]))); break;
                case "show": Frame(() => Show(rest)); break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("bad command: " + line);
        }
    }

    /// <summary>
    /// The invariant culture keeps "0.1" a tenth even where the machine's locale writes decimals
    /// with a comma.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Frame(Action before)
    {
        before();
        EngineHost.Frame();
    }

    // A UI button's On Click: the public method of the object's script, unless its Button is not interactable.
    static void Click(string name, string method)
    {
        // Only objects active in the hierarchy can be clicked; the first script with a public
        // parameterless method of that name takes the call, and a missing object, script or method
        // all print the same "no" line.
        var target = Named(EngineHost.Objects.Where(g => g.activeInHierarchy), name);
        var script = target == null ? null : target.GetComponents<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(method, Type.EmptyTypes) != null);
        var button = target == null ? null : target.GetComponent<Button>();
        if (script == null) Console.WriteLine("no " + method + " on " + name);
        else if (button != null && !button.interactable) Console.WriteLine(name + " is not interactable");
        else
        {
            // Returning skips the frame below, so each path of a click advances one frame.
            EngineHost.Frame(() => script.GetType().GetMethod(method, Type.EmptyTypes).Invoke(script, null));
            return;
        }
        EngineHost.Frame();
    }

    // The card's EventTrigger: a drag with the pointer over the target, a frame, the drop, a frame.
    static void Drag(string name, string targetName)
    {
        var card = GameObject.Find(name)?.GetComponent<CardPrefabScript>();
        var target = GameObject.Find(targetName);
        if (card == null || target == null)
        {
            Console.WriteLine("no card " + name + " or no " + targetName);
            EngineHost.Frame();
            return;
        }
        // The pointer is the target's screen point when there is a main camera, otherwise its
        // world position taken as is; the conversion to Vector2 drops z.
        Vector2 pointer = Camera.main == null ? target.transform.position : Camera.main.WorldToScreenPoint(target.transform.position);
        EngineHost.Frame(() => card.DragHandler(new PointerEventData { position = pointer }));
        EngineHost.Frame(card.DropHandler);
    }

    static void Show(string name)
    {
        // A bare "show" lists only root objects, one line each; a name prints that object's
        // subtree, then the public instance fields each script declares itself, with inherited
        // ones left out.
        if (name == "")
        {
            foreach (var root in EngineHost.Objects.Where(g => g.transform.parent == null)) Console.WriteLine(Line(root));
            return;
        }
        var target = Named(EngineHost.Objects, name);
        if (target == null)
        {
            Console.WriteLine("no " + name);
            return;
        }
        Tree(target, "");
        foreach (var script in target.GetComponents<MonoBehaviour>())
            foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.DeclaringType == script.GetType()))
                Console.WriteLine("  " + script.GetType().Name + "." + field.Name + " = " + Value(field.GetValue(script)));
    }

    // An object by its name, or a copy's by the name of what it was made from.
    static GameObject Named(IEnumerable<GameObject> objects, string name) =>
        objects.FirstOrDefault(g => g.name == name) ?? objects.FirstOrDefault(g => g.name == name + "(Clone)");

    static void Tree(GameObject g, string indent)
    {
        Console.WriteLine(indent + Line(g));
        foreach (Transform child in g.transform) Tree(child.gameObject, indent + "  ");
    }

    static string Line(GameObject g)
    {
        var text = g.GetComponent<TextMeshProUGUI>();
        var image = g.GetComponent<Image>();
        var sprite = g.GetComponent<SpriteRenderer>();
        var animator = g.GetComponent<Animator>();
        var audio = g.GetComponent<AudioSource>();
        return g.name + (g.activeSelf ? " active " : " inactive ") + (Vector2)g.transform.position +
            (text != null ? " \"" + text.text + "\"" : "") + (image != null && image.sprite != null ? " sprite " + image.sprite.name : "") +
            (sprite != null ? " layer " + sprite.sortingLayerName : "") +
            (animator != null ? string.Join("", new[] { "Horizontal", "Vertical", "Speed" }.Select(f => " " + f + " " + animator.GetFloat(f).ToString(CultureInfo.InvariantCulture))) : "") +
            (audio != null && audio.isPlaying ? " playing" : "");
    }

    /// <summary>
    /// Components come before the wider Object case so they print their GameObject's name; a
    /// destroyed one compares equal to null and prints "null"; array elements use their own
    /// ToString, not this method.
    /// </summary>
    static string Value(object value) => value switch
    {
        Component c => c == null ? "null" : c.gameObject.name,
        UnityEngine.Object o => o == null ? "null" : o.name,
        Array a => "[" + string.Join(", ", a.Cast<object>()) + "]",
        null => "null",
        _ => value.ToString()
    };
}
