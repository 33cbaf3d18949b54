using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the program afresh: the start's scene table, no objects, no settings.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Program.Register_Scenes();
        Host.Reset();
    }

    /// <summary>What the last frame drew with this text, or null.</summary>
    protected static Drawn Shown(string text) => Host.Shown.FirstOrDefault(d => d.text == text);

    protected static Rect RectOf(string text) => Shown(text)?.rect ?? throw new Xunit.Sdk.XunitException(text + " not shown:\n" + Host.Show());

    protected static void ClickOn(string text)
    {
        Rect r = RectOf(text);
        Host.Click(r.x + r.width / 2, r.y + r.height / 2);
    }

    protected static int Count(string line) => Host.Log.Count(l => l == line);

    /// <summary>Starts at the menu, as the program does, and opens a game from it.</summary>
    protected static void Open_From_Menu(string button)
    {
        Host.Load(0);
        Host.Wait(3f);
        ClickOn(button);
        Host.Wait(0.6f);
    }
}
