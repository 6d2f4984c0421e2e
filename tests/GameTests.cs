/*
 * Plays the game through the stub frame loop under xUnit. Load builds a scene and steps until
 * idle; the tests then click buttons by name as a player would and check the objects, the active
 * scene and the static counters. Round clicks a choice and sets the computer's RPS before the next
 * step. It then collects each new message text until the loop goes idle.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Scenes = UnityEngine.SceneManagement.SceneManager;
using Xunit;

//MainManager's counters and the frame loop are static: these tests share one class, so they never run in parallel
public class GameTests
{
    static string[] choices = { "Rock", "Paper", "Scissors" };

    static T Find<T>() {
        // First component of type T in object creation order; throws if none exists.
        return GameObject.scene.Select(o => o.GetComponent<T>()).First(c => c != null);
    }

    static void Load(string scene) {
        Game.Build();
        Scenes.LoadScene(scene);
        while (!Loop.idle) {
            Loop.Step();
        }
    }

    //plays a round from MainGame; returns each message that it shows
    static List<string> Round(int you, int cpu) {
        var main = Find<MainManager>();
        Game.Click(choices[you - 1]);
        Assert.All(main.buttons, button => Assert.False(button.interactable));
        // Set between the click and the next step, replacing any pick the click made.
        main.cpu.RPS = cpu;
        var messages = new List<string>();
        while (!Loop.idle) {
            // A text held across steps is kept once; the text left when the loop goes idle is
            // never read.
            if (messages.LastOrDefault() != main.message.text) {
                messages.Add(main.message.text);
            }
            Loop.Step();
        }
        return messages;
    }

    [Fact]
    public void HandsMoveWhileActiveAndCpuPicksOneToThree() {
        Load("MainGame");
        var main = Find<MainManager>();
        main.cpu.Activate();
        main.you.Activate();
        Loop.Step();
        var cpuAt = main.cpu.gameObject.transform.position;
        var youTurn = main.you.gameObject.transform.eulerAngles;
        Assert.NotEqual(default, cpuAt);
        Assert.NotEqual(default, youTurn);
        main.cpu.DeActivate();
        main.you.DeActivate();
        Loop.Step();
        Assert.Equal(cpuAt, main.cpu.gameObject.transform.position);
        Assert.Equal(youTurn, main.you.gameObject.transform.eulerAngles);
        var picks = new HashSet<int>();
        // 300 draws make a missed value very unlikely when each comes up about a third of the
        // time.
        for (int i = 0; i < 300; i++) {
            main.cpu.setCpuChoice();
            picks.Add(main.cpu.RPS);
        }
        Assert.Equal(new HashSet<int> { 1, 2, 3 }, picks);
    }

    /// <summary>
    /// Picks run 1 Rock, 2 Paper, 3 Scissors, as in choices: 1 against 3 is a win, giving Wins 1
    /// and Games Played 1; a tie stays in MainGame and counts nothing.
    /// </summary>
    [Theory]
    [InlineData(2, 2, "MainGame", 0, 0)]
    [InlineData(1, 3, "Win", 1, 1)]
    [InlineData(2, 1, "Win", 1, 1)]
    [InlineData(3, 2, "Win", 1, 1)]
    [InlineData(1, 2, "Lose", 0, 1)]
    [InlineData(2, 3, "Lose", 0, 1)]
    [InlineData(3, 1, "Lose", 0, 1)]
    public void RoundEndsOnItsOutcome(int you, int cpu, string scene, int wins, int played) {
        Load("MainGame");
        // Clears counts left by earlier tests.
        Game.Click("Reset");
        var main = Find<MainManager>();
        Assert.Equal(new[] { "Ro!", "Sham!", "Bo!" }, Round(you, cpu));
        Assert.Equal(choices[you - 1], main.you.GetComponent<Renderer>().material.name);
        Assert.Equal(choices[cpu - 1], main.cpu.GetComponent<Renderer>().material.name);
        Assert.Equal(scene, Scenes.active);
        Assert.Equal("Wins: " + wins, MainManager.getWins());
        Assert.Equal("Games Played: " + played, MainManager.getGPlayed());
    }

    [Fact]
    public void ResultScreenShowsTheCountsAfterTheRound() {
        Load("MainGame");
        Game.Click("Reset");
        Round(1, 3);
        var result = Find<SceneManager>();
        Assert.Equal("Wins: 1", result.wins.text);
        Assert.Equal("Games Played: 1", result.gPlayed.text);
    }

    [Fact]
    public void PlayAgainLoadsMainGameUnlocked() {
        Load("Lose");
        Game.Click("Play Again");
        // Performs the load that Play Again queued.
        Loop.Step();
        Assert.Equal("MainGame", Scenes.active);
        Assert.All(Find<MainManager>().buttons, button => Assert.True(button.interactable));
    }

    [Fact]
    public void ResetCountsFromZero() {
        Load("MainGame");
        Round(1, 3);
        Game.Click("Play Again");
        Loop.Step();
        Game.Click("Reset");
        // After Reset only this loss counts: 0 wins of 1.
        Round(1, 2);
        Assert.Equal("Wins: 0", Find<SceneManager>().wins.text);
        Assert.Equal("Games Played: 1", Find<SceneManager>().gPlayed.text);
    }

    [Theory]
    [InlineData("MainGame")]
    [InlineData("Win")]
    [InlineData("Lose")]
    public void QuitEndsTheGame(string scene) {
        Load(scene);
        // The flag stays set after an earlier Quit test, so it is cleared first.
        Application.quitting = false;
        Game.Click("Quit");
        Assert.True(Application.quitting);
    }
}
