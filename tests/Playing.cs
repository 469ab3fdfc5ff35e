using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;

// The engine stand-in is static, as Unity's is: one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new game from the title for each test, played with the start's commands.</summary>
public abstract class Playing
{
    protected readonly Play play = new Play();

    /// <summary>Runs commands split by ';', none of which may print.</summary>
    protected void Run(string commands)
    {
        foreach (string line in commands.Split(';')) Assert.Equal("", play.Do(line));
    }

    protected string Get(string name, string key) =>
        play.Do("show " + name).Split('\n').First(line => line.StartsWith(key + "=")).Substring(key.Length + 1);

    protected bool Active(string name) => Get(name, "active") == "True";

    protected void ToMain() => Run("click Button1; wait 4");

    /// <summary>Picks up or reads a one-line thing with G, and closes its lines.</summary>
    protected void Talk(string name) => Run($"enter {name}; press G; wait 2; press G; wait 1; leave {name}");

    protected void FuseIn()
    {
        Talk("fuse");
        Talk("EController");
    }

    /// <summary>The intensity of a light, every frame for the given time.</summary>
    protected List<float> Levels(string light, float seconds) => Enumerable.Range(0, (int)(seconds / Play.Step)).Select(_ =>
    {
        Run("wait 0.02");
        return float.Parse(Get(light, "Light2D.intensity"), CultureInfo.InvariantCulture);
    }).ToList();

    /// <summary>The floor caption: shown with its text, faded in, held, faded out, hidden.</summary>
    protected void Caption(string text, float appearsIn)
    {
        Run("wait " + (appearsIn - 0.1f).ToString(CultureInfo.InvariantCulture));
        Assert.False(Active("FloorCaption"));
        Run("wait 1.2");
        Assert.True(Active("FloorCaption"));
        Assert.Equal(text, Get("FloorCaption", "TextMeshProUGUI.text"));
        Assert.Equal("(1, 1, 1, 1)", Get("FloorCaption", "TextMeshProUGUI.color"));
        Run("wait 3");
        Assert.Equal("(1, 1, 1, 0)", Get("FloorCaption", "TextMeshProUGUI.color"));
        Run("wait 2.5");
        Assert.False(Active("FloorCaption"));
    }
}
