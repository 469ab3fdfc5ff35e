/*
 * Drives a fresh Play per test with text commands and checks the title screen and the paths
 * between it and the main scene. The tests cover the start's fade and music swap, the option
 * controls and screen toggle, quitting through Play.Main reading standard input, and replies to
 * unreadable or hidden commands. They also cover Escape's option panel in game, and a return to
 * the title that must not duplicate persistent objects.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class TitleTests : Playing
{
    [Fact]
    public void StartFadesIntoTheMainSceneAndSwapsTheMusic()
    {
        // Waits add up: at 1.5 s the panel is opaque black with Button1 still up, by 2.5 s the
        // scene has switched, and by 3.5 s the panel is gone.
        Run("click Button1; wait 1.5");
        Assert.Equal("(0, 0, 0, 1)", Get("Panel", "Image.color"));
        Assert.True(Active("Button1"));
        Run("wait 1");
        Assert.StartsWith("scene SampleScene", play.Do("show"));
        Assert.False(Active("Button1") || Active("Button2") || Active("Button3"));
        Run("wait 1");
        Assert.False(Active("Panel"));
        Assert.Equal("True", Get("Manager", "Scenechange.MainScene"));
        Assert.Equal("True", Get("TitleMusic", "AudioSource.mute"));
        Assert.Equal("False", Get("MainMusic", "AudioSource.mute"));
    }

    [Fact]
    public void OptionsShowTheirControlsAndSetTheTitleVolume()
    {
        Run("click Button2");
        Assert.True(Active("BackButton") && Active("SoundBar") && Active("ToggleButton") && Active("Button2"));
        Assert.False(Active("Button1") || Active("Button3"));
        // The slider value reaches both the title music's volume and the stored volumeData.
        Run("click SoundBar 0.3");
        Assert.Equal("0.3", Get("TitleMusic", "AudioSource.volume"));
        Assert.Equal("0.3", Get("Manager", "Scenechange.volumeData"));
        Run("click BackButton");
        Assert.True(Active("Button1") && Active("Button3"));
        Assert.False(Active("BackButton") || Active("SoundBar") || Active("ToggleButton"));
    }

    [Fact]
    public void ToggleSetsTheScreenMode()
    {
        Run("click Button2; click ToggleButton false");
        // show ends with the screen size and mode, so the toggle's false and true give 1280x720
        // windowed and 1920x1080 full screen.
        Assert.EndsWith("1280x720 windowed", play.Do("show"));
        Run("click ToggleButton true");
        Assert.EndsWith("1920x1080 full screen", play.Do("show"));
    }

    [Fact]
    public void ExitEndsTheProgram()
    {
        var output = new StringWriter();
        var stdout = Console.Out;
        // Main reads its commands from standard input; an empty capture shows that neither the
        // quit click nor the show after it printed anything.
        Console.SetIn(new StringReader("click Button3\nshow\n"));
        Console.SetOut(output);
        Play.Main();
        Console.SetOut(stdout);
        Assert.Equal("", output.ToString());
        Assert.True(StandIn.QuitCalled);
    }

    [Fact]
    public void UnreadableLinesAndHiddenControlsDoNothing()
    {
        Assert.Equal("BackButton is not an active control", play.Do("click BackButton"));
        Assert.Equal("can't read: press Space", play.Do("press Space"));
        Assert.Equal("can't read: enter Nowhere", play.Do("enter Nowhere"));
        Run("click Button2");
        Assert.Equal("can't read: click SoundBar loud", play.Do("click SoundBar loud"));
        // A rejected value leaves the title volume at 0.5.
        Assert.Equal("0.5", Get("TitleMusic", "AudioSource.volume"));
    }

    [Fact]
    public void EscapeTogglesTheOptionPanelInGameButNotWhileTyping()
    {
        ToMain();
        Run("press Escape");
        Assert.True(Active("OptionPanel") && Active("ToggleButton") && Active("SoundBar"));
        Run("wait 0.2; press Escape");
        Assert.False(Active("OptionPanel") || Active("ToggleButton") || Active("SoundBar"));
        // Held as long as an ordinary press, Escape opens the panel once.
        Run("wait 0.2; hold Escape; wait 0.2; release Escape");
        Assert.True(Active("OptionPanel"));
        // After starting a talk with Guard by pressing G, the next Escape leaves the panel closed.
        Run("wait 0.2; press Escape; wait 0.2; enter Guard; press G; press Escape");
        Assert.False(Active("OptionPanel"));
    }

    [Fact]
    public void BackToTitleRestoresTheTitleOnceAndStartWorksAgain()
    {
        ToMain();
        Run("press Escape; wait 0.2; click BackTitleButton; wait 3.5");
        Assert.StartsWith("scene TitleScene", play.Do("show"));
        Assert.True(Active("Button1") && Active("Button2") && Active("Button3"));
        Assert.False(Active("OptionPanel"));
        Assert.Equal("False", Get("TitleMusic", "AudioSource.mute"));
        // Exactly one Scenechange and one PanelCanvas must exist after the return, so reloading
        // the title adds no duplicates.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Scenechange>());
        Assert.Single(StandIn.Objects, o => o.name == "PanelCanvas");
        // Starting again from the restored title must still reach the main scene and let Escape
        // open the panel.
        ToMain();
        Assert.Equal("True", Get("Manager", "Scenechange.MainScene"));
        Run("press Escape");
        Assert.True(Active("OptionPanel"));
    }

    [Fact]
    public void LoudMusicStillFadesOutBothWays()
    {
        // Volume 1 is set before each transition; 4.5 s later the outgoing track must be muted and
        // the incoming one unmuted.
        Run("click Button2; click SoundBar 1; click BackButton; click Button1; wait 4.5");
        Assert.Equal("True", Get("TitleMusic", "AudioSource.mute"));
        Assert.Equal("False", Get("MainMusic", "AudioSource.mute"));
        Run("press Escape; wait 0.2; click SoundBar 1; click BackTitleButton; wait 4.5");
        Assert.Equal("False", Get("TitleMusic", "AudioSource.mute"));
        Assert.Equal("True", Get("MainMusic", "AudioSource.mute"));
    }
}
