// One test for each job of the game, played through the example host's scene.
// The tests stay in this one class, so that capturing the console does not race between them.
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the game through the host's scene and checks screen texts, keypads and console output
/// after clicks. The constructor captures standard output, where sounds and the host's screens go,
/// and standard error, where the game logs, and Dispose restores the real console. xUnit builds a
/// new instance for each test, so every test starts from a fresh scene that has been started and
/// run for two frames.
/// </summary>
public class GameTests : IDisposable{
    private readonly TextWriter stdout = Console.Out;
    private readonly TextWriter stderr = Console.Error;
    private readonly StringWriter sounds = new StringWriter();
    private readonly StringWriter log = new StringWriter();
    private readonly GameScript game = Program.BuildScene();

    public GameTests(){
        Console.SetOut(sounds);
        Console.SetError(log);
        // A fixed frame time, so each frame here and in Click moves the game's clock by 0.03
        // seconds, not by real time.
        Time.deltaTime = 0.03f;
        game.Start();
        game.Update();
        game.Update();
    }

    public void Dispose(){
        Console.SetOut(stdout);
        Console.SetError(stderr);
    }

    // Each click, then the frame that takes it and the frame that shows what follows
    private void Click(params string[] buttons){
        foreach (string button in buttons){
            game.ReceiveInput(button);
            game.Update();
            game.Update();
        }
    }

    [Fact]
    public void ChoosingPlayers(){
        Assert.Equal("Select number of players:_", game.text.text);
        Assert.True(game.playerSelectKeypad.activeSelf);

        // Five is not among the counts the player select keypad offers, and the game is expected
        // to ignore it.
        Click("5");
        Assert.Equal("Select number of players:_", game.text.text);
        Assert.Equal(string.Empty, game.playerGui.text);

        Click("3");
        Assert.Equal("Player 1", game.playerGui.text);
        Assert.Equal("Tries: 3", game.triesGui.text);
        Assert.Equal("Select the first number!", game.text.text);
        Assert.True(game.gameKeypad.activeSelf);
        Assert.False(game.playerSelectKeypad.activeSelf);
    }

    [Fact]
    public void FirstNumber(){
        Click("2");
        // Clearing the capture leaves only what the next click writes.
        sounds.GetStringBuilder().Clear();
        Click("5");
        Assert.Contains("Sound: correctButton", sounds.ToString());
        Assert.Equal("Player 2", game.playerGui.text);
        Assert.Equal("#\nLast Number: 5", game.text.text);
    }

    [Fact]
    public void RepeatingTheSequence(){
        // Player 1 picks 5, player 2 repeats it and adds 7, and player 1 repeats 5, leaving one #
        // for the 7.
        Click("2", "5", "5", "7", "5");
        Assert.Equal("5#", game.text.text);

        sounds.GetStringBuilder().Clear();
        // Three instead of 7 is expected to cost player 1 a try and ask for both numbers again.
        Click("3");
        Assert.Contains("Sound: wrongButton", sounds.ToString());
        Assert.Equal("Player 1", game.playerGui.text);
        Assert.Equal("Tries: 2", game.triesGui.text);
        Assert.Equal("##\nLast Number: 7", game.text.text);
    }

    [Fact]
    public void AddingANumber(){
        Click("2", "5", "5");
        Assert.Equal("Player 2", game.playerGui.text);
        Assert.Equal("5\nSelect new number:_", game.text.text);

        Click("7");
        Assert.Equal("Player 1", game.playerGui.text);
        Assert.Equal("##\nLast Number: 7", game.text.text);
    }

    [Fact]
    public void OutOfTries(){
        Click("3", "5", "0", "0", "0", "5", "6", "5", "6", "7");
        Assert.Equal("Player 3", game.playerGui.text);
        Assert.Equal("Tries: 3", game.triesGui.text);
        Assert.Equal("###\nLast Number: 7", game.text.text);
    }

    [Fact]
    public void TheWinner(){
        Click("2", "5", "0", "0");
        sounds.GetStringBuilder().Clear();
        Click("0");
        Assert.Equal("Player 1 has won the game!", game.text.text);
        Assert.Contains("Sound: playerWins", sounds.ToString());

        // Each frame now counts as one second, so the checks bound the win message to between four
        // and seven seconds.
        Time.deltaTime = 1;
        for (int i = 0; i < 4; i++) game.Update();
        Assert.Equal("Player 1 has won the game!", game.text.text);
        for (int i = 0; i < 3; i++) game.Update();
        Assert.Equal("Select number of players:_", game.text.text);
        Assert.Equal(string.Empty, game.playerGui.text);
        Assert.Equal(string.Empty, game.triesGui.text);
    }

    [Fact]
    public void TypedLines(){
        // Main takes these lines as clicks and returns once the input ends and its last frames
        // have run. It sleeps about 33 ms each frame, so this test takes real time.
        Console.SetIn(new StringReader("2\n5\n5\n"));
        Program.Main();
        Assert.EndsWith("Player 2\nTries: 3\n5\nSelect new number:_\nKeypad: 0 1 2 3 4 5 6 7 8 9\n", sounds.ToString());
    }

    [Fact]
    public void TheLog(){
        Click("2", "5", "5", "7");
        Assert.EndsWith("Game Status: Play Game\nSequence: 5, 7\nSequence True Length: 2\nSequence Try Length: 0\nLast Number: 7\n", log.ToString());
    }
}
