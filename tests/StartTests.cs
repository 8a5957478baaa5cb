/*
 * Checks start-up: Program.Main runs a whole match, saving one win and tournament position 5, and
 * a first tap in scene 1 starts the match, counts a jump and launches the player upward.
 */
using UnityEngine;
using Xunit;

public class StartTests : World
{
    [Fact]
    public void Start_ExamplePlaysAMatchThroughTheTournamentBackToSceneZero()
    {
        Assert.Equal(0, Program.Main());
        Assert.Equal(1, PlayerPrefs.GetInt("totalWins"));
        Assert.Equal(5, PlayerPrefs.GetInt("playerTournamentPosition"));
    }

    [Fact]
    public void FirstTapStartsTheMatchAndJumpsWhenGrounded()
    {
        StartGame();
        Assert.False(Scenes.Game.matchStarted);
        Tap();
        Assert.True(Scenes.Game.gameStarted && Scenes.Game.matchStarted);
        Assert.Equal(1, PlayerPrefs.GetInt("totalJumps"));
        Assert.Equal("Jump", Scenes.Player.anim.state);
        Assert.True(Scenes.Player.GetComponent<Rigidbody>().velocity.y > 0);
    }
}
