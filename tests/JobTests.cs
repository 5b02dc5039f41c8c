// Plays the game as the example does: its scenes, its words, its frames.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// Engine state is static and shared by every test. Scenes.Start's Step removes the previous
    /// test's objects and clears started behaviours, contacts and coroutines, and quit is reset by
    /// hand. That shared state is why the assembly disables parallel tests.
    /// </summary>
    public JobTests()
    {
        Engine.quit = false;
        Scenes.Start();
    }

    /// <summary>
    /// Names of active objects holding T, in the order they were created, so hidden texts and pause
    /// buttons on an inactive panel are left out.
    /// </summary>
    static string[] Shown<T>() where T : Component => Object.FindObjectsOfType<T>().Select(c => c.gameObject.name).ToArray();
    /// <summary>
    /// Only pieces in the scene are counted, never the prefabs, which Engine keeps out of its
    /// object list.
    /// </summary>
    static Piece[] Pieces(int player) => Object.FindObjectsOfType<Piece>().Where(p => p.belongsToPlayer == player).ToArray();
    /// <summary>
    /// GameObject.Find gives null outside the game scene, so this is only used while the game is
    /// loaded.
    /// </summary>
    static TurnManager Tm => GameObject.Find("TurnManager").GetComponent<TurnManager>();

    /// <summary>
    /// Each Play runs one frame per word and then 50 frames, one second. A round is therefore each
    /// player's words plus three seconds of frames with no input.
    /// </summary>
    static void Round(string player1, string player2)
    {
        Program.Play(player1);
        Program.Play(player2);
        Program.Play("");
        Program.Play("");
        Program.Play("");
    }

    [Fact]
    public void PlayLoadsTheGame()
    {
        // The click runs in the first frame; the scene swap happens at the end of a Step, within
        // the 50 frames that follow.
        Program.Play("play");
        Assert.NotNull(GameObject.Find("TurnManager"));
        Assert.DoesNotContain("Play", Shown<Button>());
    }

    [Fact]
    public void QuitEndsFromMenuAndPauseMenu()
    {
        // Play stops stepping once quit is set, so quit must be cleared by hand before playing on.
        Program.Play("quit");
        Assert.True(Engine.quit);
        Engine.quit = false;
        Program.Play("play");
        // Escape is pressed for one frame. The Quit found next belongs to the pause panel, since
        // the menu's Quit went with the menu scene.
        Program.Play("escape quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PauseMenuOpensClosesResumesAndLeaves()
    {
        Program.Play("play");
        Program.Play("escape");
        // The order follows creation order in Scenes, because FindObjectsOfType walks Engine's
        // object list in order.
        Assert.Equal(new[] { "Resume", "Menu", "Quit" }, Shown<Button>());
        Program.Play("escape");
        Assert.Empty(Shown<Button>());
        Program.Play("escape resume");
        Assert.Empty(Shown<Button>());
        Program.Play("escape menu");
        Assert.Equal(new[] { "Play", "Quit" }, Shown<Button>());
    }

    [Fact]
    public void Player1MovesPlacesTakesBackAndReadies()
    {
        Program.Play("play");
        Player player = Object.FindObjectsOfType<Player>()[0];
        Program.Play("w");
        Assert.Equal(-1, player.transform.position.y);
        Program.Play("downarrow");
        Assert.Equal(1, player.transform.position.y);
        Program.Play("d d");
        Assert.Equal(new[] { -5.3f, -4.65f }, Pieces(1).Select(p => p.transform.position.x).OrderBy(x => x));
        // Pieces come back in creation order, so [0] is the first piece placed.
        Assert.False(Pieces(1)[0].GetComponent<SpriteRenderer>().enabled);
        Program.Play("a");
        Assert.Single(Pieces(1));
        Program.Play("d d q");
        Assert.Contains("Player 1", Shown<Text>());
    }

    [Fact]
    public void Player2MovesPlacesTakesBackAndReadies()
    {
        Program.Play("play");
        Player2 player = Object.FindObjectsOfType<Player2>()[0];
        Program.Play("i");
        Assert.Equal(-1, player.transform.position.y);
        Program.Play("k j");
        Assert.Equal(new[] { 1f, 4.65f }, new[] { player.transform.position.y, Pieces(2)[0].transform.position.x });
        Program.Play("l");
        Assert.Empty(Pieces(2));
        Program.Play("j j j o");
        Assert.Contains("Player 2", Shown<Text>());
    }

    [Fact]
    public void RoundRunsPiecesToTheMidlineAndGivesMovesBack()
    {
        Program.Play("play");
        Program.Play("d d d q");
        Program.Play("k j j j o");
        Assert.DoesNotContain("Player 1", Shown<Text>());
        Assert.True(Pieces(1).All(p => p.GetComponent<SpriteRenderer>().enabled));
        Round("", "");
        // One piece of each player is expected on the midline after the round.
        Assert.Equal(new[] { 1, 1 }, new[] { Pieces(1).Count(p => p.isMid), Pieces(2).Count(p => p.isMid) });
        Assert.True(Pieces(1).Concat(Pieces(2)).All(p => p.alreadyMoved));
        Program.Play("d");
        // The three pieces from the first turn plus one new "d" give 4, so placing is possible
        // again after the round.
        Assert.Equal(4, Pieces(1).Length);
    }

    [Fact]
    public void FivePiecesInALaneScoreAPoint()
    {
        Program.Play("play");
        Round("d d d q", "k j j j o");
        Round("d d d q", "k j j j o");
        Assert.Empty(Pieces(1));
        Assert.Equal(new[] { 1, 0 }, new[] { Tm.player1Score, Tm.player2Score });
        // Player 1's score text was created first, so "1" is expected before "0".
        Assert.Equal(new[] { "1", "0" }, Object.FindObjectsOfType<ScoreText>().Select(s => s.GetComponent<Text>().text));
    }

    [Theory]
    [InlineData(5, 4, "Player 1 wins")]
    [InlineData(5, 6, "Player 2 wins")]
    [InlineData(5, 5, null)]
    public void FivePointsWinUnlessTiedAndAnyKeyLeaves(int player1Score, int player2Score, string wins)
    {
        Program.Play("play");
        // Scores are set straight on the TurnManager between Play calls, before the round that
        // ends the game.
        Tm.player1Score = player1Score;
        Tm.player2Score = player2Score;
        Round("d d d q", "k j j j o");
        // Both win texts are named "Game over", and only an active one is found. Null means
        // neither is shown, as in the 5 to 5 tie.
        Assert.Equal(wins, Object.FindObjectsOfType<Text>().FirstOrDefault(t => t.gameObject.name == "Game over")?.text);
        Program.Play("a");
        // After a win, the "a" key is expected to leave the game scene, so no TurnManager is
        // found. After a tie it is still there.
        Assert.Equal(wins == null, GameObject.Find("TurnManager") != null);
    }

    // A lane's three outcomes, in the top lane: equal counts, more of player 1, more of player 2.
    [Theory]
    [InlineData("d d d q", "j j j o", 0, 0)]
    [InlineData("d d d q", "j k j j o", 2, 0)]
    [InlineData("d s d d q", "j j j o", 0, 2)]
    public void LaneCancelsInPairsAndMovesTheRestUp(string player1, string player2, int player1Left, int player2Left)
    {
        Program.Play("play");
        Round(player1, player2);
        Piece[] left = Object.FindObjectsOfType<Piece>().Where(p => p.transform.position.y == 1).ToArray();
        Assert.Equal(new[] { player1Left, player2Left }, new[] { left.Count(p => p.belongsToPlayer == 1), left.Count(p => p.belongsToPlayer == 2) });
        // The pieces left in the top lane are expected to include one on the midline; an emptied
        // lane has none.
        Assert.Equal(left.Length > 0, left.Any(p => p.isMid));
    }

    [Fact]
    public void NoPieceWithoutMovesAndNoReadyWithMovesLeft()
    {
        Program.Play("play");
        Program.Play("d d q");
        Assert.DoesNotContain("Player 1", Shown<Text>());
        Program.Play("d d");
        // moves is set to 3 in Scenes. The q is refused with one move left, and of the next two
        // d's only one places a piece, giving 3.
        Assert.Equal(3, Pieces(1).Length);
    }

    [Fact]
    public void SecondRoundTakesKeysAfterAnUnevenLane()
    {
        Program.Play("play");
        Round("d d d q", "k j j j o");
        Round("s d s d d q", "i j j j o");
        Program.Play("d");
        // Exactly one player 1 piece should be newly placed in the next round, after a round that
        // ended with uneven pieces in a lane.
        Assert.Equal(1, Pieces(1).Count(p => !p.alreadyMoved));
    }

    [Fact]
    public void PlayAfterMenuInAMovingRoundStartsInThePlacingTurn()
    {
        Program.Play("play");
        Program.Play("d d d q");
        Program.Play("j j j o");
        Program.Play("escape menu");
        // "play" clicks in one frame and the scene is swapped at its end. The new scene's Start
        // methods run in the next frame, the one where d is pressed.
        Program.Play("play d");
        Assert.Single(Pieces(1));
    }
}
