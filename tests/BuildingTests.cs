/*
 * Checks the building scene by scripted play. Each test starts through ToMain and feeds Run
 * strings of Play commands separated by semicolons. Every command that acts runs at least one 0.02
 * s frame, and `wait` runs one frame per 0.02 s. A test then compares a member's printed text, in
 * Play.Text's format, with the expected string. Several tests reuse Moves, Flips and the base
 * class helpers, so a timing change in one portal shows up in more than one test.
 */
using System;
using Xunit;

public class BuildingTests : Playing
{
    public BuildingTests() => ToMain();

    [Fact]
    public void WalkingClimbingAndWallsFollowTheArrows()
    {
        // The 2.55 matches 51 frames of 0.02 s at moveSpeed 2.5: `hold RightArrow` runs one frame
        // and `wait 1` runs 50. The earlier UpArrow, with no ladder touched, leaves the position
        // at 0.
        Run("hold UpArrow; wait 0.2; release UpArrow; hold RightArrow; wait 1");
        Assert.Equal("(2.55, 0, 0)", Get("Player", "position"));
        Assert.Equal("run:True Clim:False", Get("Player", "Animator.bools"));
        Assert.Equal("False", Get("Player", "AudioSource.mute"));
        // Releasing RightArrow runs a frame with no arrow held. Then 11 frames of LeftArrow take
        // off 11 × 0.02 × 2.5 = 0.55, giving 2.55 − 0.55 = 2, and the x scale flips to −1.
        Run("release RightArrow; hold LeftArrow; wait 0.2");
        Assert.Equal("(2, 0, 0)", Get("Player", "position"));
        Assert.Equal("(-1, 1, 1)", Get("Player", "scale"));
        Run("release LeftArrow");
        Assert.Equal("run:False Clim:False", Get("Player", "Animator.bools"));
        Assert.Equal("True", Get("Player", "AudioSource.mute"));

        // The 1.02 matches 51 frames of 0.02 s at one unit a second on the ladder. Gravity is 0
        // while climbing, and leaving restores the scene's 0.5 and the speed of 2.5.
        Run("enter Ladder; hold UpArrow; wait 1");
        Assert.Equal("(2, 1.02, 0)", Get("Player", "position"));
        Assert.Equal("0", Get("Player", "Rigidbody2D.gravityScale"));
        Assert.Contains("LadderSet:True", Get("Player", "Animator.bools"));
        Run("release UpArrow; leave Ladder");
        Assert.Equal("0.5", Get("Player", "Rigidbody2D.gravityScale"));
        Assert.Equal("2.5", Get("Player", "Player.moveSpeed"));
        Assert.Contains("LadderSet:False", Get("Player", "Animator.bools"));

        // `touch` is a collision rather than a trigger. After the first 0.1 s the position must
        // hold still while RightArrow stays down, and walking away with LeftArrow must still move.
        Run("hold RightArrow; touch RightWall; wait 0.1");
        string stopped = Get("Player", "position");
        Run("wait 0.5");
        Assert.Equal(stopped, Get("Player", "position"));
        Run("release RightArrow; hold LeftArrow; wait 0.2");
        Assert.Equal("2.5", Get("Player", "Player.moveSpeed"));
        Assert.NotEqual(stopped, Get("Player", "position"));
    }

    [Fact]
    public void DialogueTypesAdvancesAndCloses()
    {
        // With nothing in reach, G leaves the chat box hidden at alpha 0.
        Run("press G");
        Assert.Equal("0", Get("ChatBox", "CanvasGroup.alpha"));
        // One frame of G next to the Guard opens the box, takes control from the Player and types
        // only the first letter.
        Run("enter Guard; hold G");
        Assert.Equal("1", Get("ChatBox", "CanvasGroup.alpha"));
        Assert.Equal("False", Get("Player", "Player.isControl"));
        Assert.Equal("W", Get("ChatBox", "TextMeshProUGUI.text"));
        // Neither a press mid-line nor a G held past the line's end moves on.
        Run("wait 0.1; release G; press G; hold G; wait 2; release G");
        Assert.Equal("Welcome to the building.", Get("ChatBox", "TextMeshProUGUI.text"));
        Run("press G; wait 3");
        Assert.Equal("The lift has had no power since the storm.", Get("ChatBox", "TextMeshProUGUI.text"));
        Run("press G");
        Assert.Equal("0", Get("ChatBox", "CanvasGroup.alpha"));
        Assert.Equal("True", Get("Player", "Player.isControl"));
        // Reopened with G, the dialogue also closes on Escape and gives control back.
        Run("wait 1; press G; wait 2; press Escape");
        Assert.Equal("0", Get("ChatBox", "CanvasGroup.alpha"));
        Assert.Equal("True", Get("Player", "Player.isControl"));
    }

    [Fact]
    public void FuseTurnsTheControllerOnAndUnlocksTheLift()
    {
        Run("enter EController; press G; wait 2");
        Assert.Equal("The controller needs a fuse.", Get("ChatBox", "TextMeshProUGUI.text"));
        // Picking up the fuse hides its sprite and plays its sound at once. Its collider and both
        // lights go off within the next 0.1 s.
        Run("press G; wait 1; leave EController; enter fuse; press G");
        Assert.Equal("False", Get("fuse", "SpriteRenderer.enabled"));
        Assert.Equal("True", Get("fuse", "AudioSource.isPlaying"));
        Run("wait 0.1");
        Assert.Equal("False", Get("fuse", "BoxCollider2D.enabled"));
        Assert.Equal("False", Get("fuzeLight", "Light2D.enabled"));
        Assert.Equal("False", Get("fuzeLight2", "Light2D.enabled"));
        // Back at the controller with the fuse, its second set of lines shows, and the lift's
        // locked-lift Sentence is turned off.
        Run("wait 2; press G; wait 1; leave fuse; enter EController; press G; wait 2");
        Assert.Equal("True", Get("EController", "ControllerOnfuse.FuseOn"));
        Assert.Equal("True", Get("EController", "AudioSource.isPlaying"));
        Assert.Equal("The fuse fits. The lift hums.", Get("ChatBox", "TextMeshProUGUI.text"));
        Assert.Equal("False", Get("Lift", "Sentence.enabled"));
    }

    /// <summary>G moves the Player under the loading panel, once, and shows the floor caption.</summary>
    void Moves(string exit, string floor, Action midway = null)
    {
        Run("press G");
        Assert.True(Active("LoadingPanel"));
        // The second G, pressed halfway through, must not start another move, so the exit position
        // and the single caption hold.
        Run("wait 0.5; press G");
        midway?.Invoke();
        // About 1.1 s after the first press the Player stands at the exit without control. Control
        // returns within one more second, and the panel is hidden by then.
        Run("wait 0.58");
        Assert.Equal(exit, Get("Player", "position"));
        Assert.Equal("False", Get("Player", "Player.isControl"));
        Run("wait 1");
        Assert.Equal("True", Get("Player", "Player.isControl"));
        Assert.False(Active("LoadingPanel"));
        Caption(floor, 0.4f);
    }

    [Fact]
    public void LiftMovesOnlyOnceTheFuseIsIn()
    {
        // Before the fuse, G at the lift only shows its lines: no panel and no move.
        Run("enter Lift; press G; wait 2");
        Assert.Equal("(0, 0, 0)", Get("Player", "position"));
        Assert.False(Active("LoadingPanel"));
        Run("press G; wait 1; leave Lift");
        FuseIn();
        Run("enter Lift");
        Moves("(0, 8, 0)", "2F");
    }

    [Fact]
    public void PortalMovesAndBlocksAnotherPressMeanwhile()
    {
        // Midway through the move the Player's CanPotalInput is false, so the portal takes no
        // second press.
        Run("enter Portal");
        Moves("(20, 0, 0)", "3F", () => Assert.Equal("False", Get("Player", "Player.CanPotalInput")));
    }

    [Fact]
    public void AutoPortalFadesAndMovesWithoutAKey()
    {
        // The auto portal needs no key. After 1.1 s the fade panel is fully black and the Player
        // is at (−20, 0, 0). The panel fades back to alpha 0 and hides within the next 4 s.
        Run("enter AutoPortal; wait 1.1");
        Assert.Equal("(0, 0, 0, 1)", Get("FadePanel", "Image.color"));
        Assert.Equal("(-20, 0, 0)", Get("Player", "position"));
        Assert.Equal("False", Get("Player", "Player.isControl"));
        Run("wait 1");
        Assert.Equal("True", Get("Player", "Player.isControl"));
        Run("wait 3");
        Assert.False(Active("FadePanel"));
        Assert.Equal("(0, 0, 0, 0)", Get("FadePanel", "Image.color"));
    }

    [Fact]
    public void KeyOpensTheFourthFloorDoor()
    {
        // Without the key the door shows its lines and the Player stays put.
        Run("enter Floor4Door; press G; wait 2");
        Assert.Equal("The door is locked.", Get("ChatBox", "TextMeshProUGUI.text"));
        Assert.Equal("(0, 0, 0)", Get("Player", "position"));
        Run("press G; wait 1; leave Floor4Door");
        Talk("key");
        Assert.Equal("True", Get("key", "Key3.HaveKey"));
        Run("enter Floor4Door");
        Assert.Equal("False", Get("Floor4Door", "Sentence.enabled"));
        Moves("(0, 16, 0)", "4F");
        Assert.Equal("True", Get("Floor4Door", "AudioSource.isPlaying"));
    }

    [Fact]
    public void CardKeyOpensTheLock()
    {
        Run("enter Lock; press G; wait 2");
        Assert.Equal("A card lock bars the way.", Get("ChatBox", "TextMeshProUGUI.text"));
        Assert.Equal("True", Get("Lock", "BoxCollider2D.enabled"));
        // The card key's pickup is checked 0.1 s after G: sprite off and sound playing.
        Run("press G; wait 1; leave Lock; enter cardKey; press G; wait 0.1");
        Assert.Equal("False", Get("cardKey", "SpriteRenderer.enabled"));
        Assert.Equal("True", Get("cardKey", "AudioSource.isPlaying"));
        // Its collider is off, so G there opens its lines no more.
        Run("wait 2; press G; wait 1; press G; leave cardKey; enter Lock; wait 0.1");
        Assert.Equal("False", Get("Lock", "Sentence.enabled"));
        // With the card held, G at the lock turns its collider off without opening the chat box.
        Run("press G");
        Assert.Equal("False", Get("Lock", "BoxCollider2D.enabled"));
        Assert.Equal("0", Get("ChatBox", "CanvasGroup.alpha"));
    }

    [Fact]
    public void GravityButtonsFlipTheirBodiesAndTwoFlipThePlayer()
    {
        Flips("GravityButton", 2, true);
        Flips("GravityButton2", 2, false);
        Flips("Puzzle3Button", 3, false);
        Flips("Puzzle3PlayerButton", 3, true);
    }

    /// <summary>
    /// Presses each button twice, so its bodies' gravity goes to −1 and then back to 1. Only for
    /// buttons marked true does the Player's y scale flip to −1 on the first press. Each press
    /// takes control away until about 1.1 s later.
    /// </summary>
    void Flips(string button, int bodies, bool player)
    {
        foreach (string gravity in new[] { "-1", "1" })
        {
            Run($"enter {button}; press G");
            for (int i = 1; i <= bodies; i++) Assert.Equal(gravity, Get(button + "Body" + i, "Rigidbody2D.gravityScale"));
            Assert.Equal(player && gravity == "-1" ? "(1, -1, 1)" : "(1, 1, 1)", Get("Player", "scale"));
            Assert.Equal("False", Get("Player", "Player.isControl"));
            Run($"wait 1.1; leave {button}");
            Assert.Equal("True", Get("Player", "Player.isControl"));
        }
    }
}
