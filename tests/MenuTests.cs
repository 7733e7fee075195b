/*
 * Main-menu tests: Play reaches Level 1 Home, Quit stops Game.Main before its next typed line, and
 * leaving the Win screen restores Time.timeScale to 1.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void PlayLoadsTheFirstLevel()
    {
        Run("click Menu Play");
        Assert.Equal("Level 1 Home", Scene);
    }

    [Fact]
    public void QuitEndsTheGameBeforeTheNextCommand()
    {
        Console.SetIn(new StringReader("click Menu Quit\nshow\n"));
        Game.Main();
        Assert.True(EngineHost.quit);
        Assert.DoesNotContain("Menu active", output.ToString());
    }

    [Fact]
    public void MenuOnTheWinScreenGoesBackWithTimeRunning()
    {
        Run("scene Win");
        Time.timeScale = 0;
        Run("click Menu Menu");
        Assert.Equal("Main Menu", Scene);
        Assert.Equal(1, Time.timeScale);
    }
}
