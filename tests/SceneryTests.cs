/*
 * Drives the main scene with text commands and checks its scenery: light pulses sampled every
 * frame, trigger zones that switch lights, cameras, captions and sprite colors, the cinematic pan,
 * and the ending that returns to the title. Each test gets its own Play, and state is read back as
 * printed text.
 */
using System;
using System.Linq;
using Xunit;

public class SceneryTests : Playing
{
    /// <summary>
    /// Clicking Button1 and waiting 4 s puts every test in the main scene before its own commands
    /// run.
    /// </summary>
    public SceneryTests() => ToMain();

    [Fact]
    public void LightsPulseWithinTheirRangesAgainAndAgain()
    {
        Pulses("WallLight", 0, 0.6f, 2);
        Pulses("LampLight", 0.1f, 0.4f, 1);
        Pulses("BugLight", 0.4f, 1.4f, 2);
        Pulses("MonitorLight", 2, 7, 0.3f);
    }

    /// <summary>Over 9 s the light spans low to high, holds at high for `hold` seconds, and peaks twice or more.</summary>
    void Pulses(string light, float low, float high, float hold)
    {
        // Levels waits one step per sample, so 9 s gives 9 / Play.Step samples, and a run length
        // times Play.Step converts back to seconds.
        var levels = Levels(light, 9);
        Assert.Equal(low, levels.Min(), 3);
        Assert.Equal(high, levels.Max(), 3);
        int run = 0, longest = 0, peaks = 0;
        foreach (float level in levels)
        {
            // run counts consecutive samples equal to the maximum and drops to 0 on any other
            // value; each run reaching 1 marks a new peak. For levels 0.1, 0.6, 0.6, 0.3, 0.6, run
            // goes 0, 1, 2, 0, 1, giving two peaks and a longest run of 2.
            run = level == levels.Max() ? run + 1 : 0;
            longest = Math.Max(longest, run);
            if (run == 1) peaks++;
        }
        Assert.True(peaks >= 2);
        // With a hold of 2, the longest plateau must last 1.95 to 2.05 s.
        Assert.InRange(longest * Play.Step, hold - 0.05f, hold + 0.05f);
    }

    [Fact]
    public void InteractionZoneShowsAndPulsesItsLight()
    {
        Run("enter InteractionZone");
        Assert.True(Active("InterLight"));
        var levels = Levels("InterLight", 3);
        Assert.Equal(0, levels.Min(), 3);
        Assert.Equal(0.4f, levels.Max(), 3);
        Run("leave InteractionZone");
        Assert.False(Active("InterLight"));
    }

    [Fact]
    public void RoomTriggerSwitchesItsCamera()
    {
        Run("enter RoomTrigger");
        Assert.True(Active("RoomCamera"));
        Run("leave RoomTrigger");
        Assert.False(Active("RoomCamera"));
    }

    [Fact]
    public void CinematicPanPlaysOnceBeforeTheFuse()
    {
        Run("enter CinematicTrigger");
        Assert.Equal("False", Get("Player", "Player.isControl"));
        Assert.Equal("3", Get("Main Camera", "CinemachineBrain.m_DefaultBlend"));
        Assert.True(Active("PanCam") && !Active("PlayerCam"));
        Run("wait 5");
        Assert.True(Active("PlayerCam") && !Active("PanCam"));
        Assert.Equal("False", Get("Player", "Player.isControl"));
        Run("wait 1");
        Assert.Equal("True", Get("Player", "Player.isControl"));
        Assert.Equal("0.5", Get("Main Camera", "CinemachineBrain.m_DefaultBlend"));
        // The trigger switches itself off after the pan, so it cannot fire a second time.
        Assert.False(Active("CinematicTrigger"));
    }

    [Fact]
    public void CinematicPanDoesNothingOnceTheFuseIsIn()
    {
        FuseIn();
        Run("enter CinematicTrigger");
        Assert.Equal("True", Get("Player", "Player.isControl"));
        Assert.False(Active("PanCam"));
    }

    [Fact]
    public void FloorTriggerShowsItsCaptionUntilThePlayerLeaves()
    {
        Run("enter FloorTrigger; wait 2; leave FloorTrigger");
        Assert.False(Active("FloorCaption"));
        // Coming back starts the caption again, with no earlier run left to hide it.
        Run("enter FloorTrigger");
        // Caption expects the object hidden at 1.38 s, showing "1F" fully opaque at 2.58 s,
        // transparent at 5.58 s and hidden again at 8.08 s.
        Caption("1F", 1.48f);
    }

    [Fact]
    public void BlindBoxTurnsClearWhileThePlayerIsInside()
    {
        Run("enter BlindBox");
        Assert.Equal("(1, 1, 1, 0)", Get("BlindBox", "SpriteRenderer.color"));
        Run("leave BlindBox");
        Assert.Equal("(1, 1, 1, 1)", Get("BlindBox", "SpriteRenderer.color"));
    }

    [Fact]
    public void EndingPlaysItsLinesAndReturnsToTheTitle()
    {
        // Waits add up, so the panels, the chat box and the title button are checked at 1.1 s, 2.1
        // s, 4.6 s and later points after entering EndTextOn.
        Run("enter EndTextOn; wait 1.1");
        Assert.Equal("(0, 0, 0, 1)", Get("EndPanel", "Image.color"));
        Assert.True(Active("EndImage"));
        Run("wait 1");
        Assert.Equal("(0, 0, 0, 0)", Get("EndPanel2", "Image.color"));
        Run("wait 2.5");
        Assert.Equal("0", Get("ChatBox", "CanvasGroup.alpha"));
        Run("wait 2; press Escape");
        Assert.Equal("You made it out.", Get("ChatBox", "TextMeshProUGUI.text"));
        Assert.Equal("1", Get("ChatBox", "CanvasGroup.alpha"));
        Run("press G; wait 2; press G; wait 1.6");
        Assert.Equal("0", Get("ChatBox", "CanvasGroup.alpha"));
        Assert.Equal("(0, 0, 0, 1)", Get("EndPanel3", "Image.color"));
        Assert.False(Active("EndImage") || Active("TitleButton"));
        Run("wait 2; click TitleButton; wait 3.5");
        Assert.StartsWith("scene TitleScene", play.Do("show"));
        Assert.True(Active("Button1"));
        Assert.Equal("False", Get("TitleMusic", "AudioSource.mute"));
    }
}
