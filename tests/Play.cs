using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a new game through the example's host and scenes, as `dotnet run --project example` does,
// and fails if a script threw on the way.
public abstract class Play : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    readonly Game game;

    protected Play()
    {
        // Console is process-wide, one reason tests run one at a time.
        Console.SetOut(output);
        // Static flag; reset so a pause left by an earlier test doesn't carry over.
        Pause_Menu.GameIsPaused = false;
        game = new Game();
    }

    /// <summary>
    /// xUnit disposes after every test, so any logged script error fails it.
    /// </summary>
    public void Dispose() => Assert.Empty(EngineHost.Errors);

    protected void Run(params string[] commands)
    {
        foreach (var command in commands) game.Run(command);
    }

    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static GameObject Obj(string name) => EngineHost.Objects.FirstOrDefault(g => g.name == name);
    protected static TextMeshProUGUI Text(string name, string child) => Obj(name).transform.Find(child).GetComponent<TextMeshProUGUI>();
    protected static PlayerController Player => GameObject.FindWithTag("Player").GetComponent<PlayerController>();
    protected static Vector3 Position(string name) => Obj(name).transform.position;
}
