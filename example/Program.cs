// The example host: stands in for Unity. It builds what the scene would hold, runs the frames
// and turns each line typed on standard input into a click on the keypad button with that label.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program{
    // The labels of the buttons on each keypad
    private static readonly string[] playerSelectButtons = {"2", "3", "4"};
    private static readonly string[] gameButtons = {"0", "1", "2", "3", "4", "5", "6", "7", "8", "9"};

    // Builds what the scene would hold and returns its GameScript
    public static GameScript BuildScene(){
        GameObject gameObject = new GameObject("Game");
        GameScript game = gameObject.AddComponent<GameScript>();
        gameObject.AddComponent<AudioSource>();

        game.playerGui = new GameObject("Player").AddComponent<Text>();
        game.triesGui = new GameObject("Tries").AddComponent<Text>();
        game.text = new GameObject("Text").AddComponent<Text>();

        game.playerSelectKeypad = new GameObject("Player Select Keypad");
        game.gameKeypad = new GameObject("Game Keypad");

        game.correctButton = new AudioClip(){name = "correctButton"};
        game.wrongButton = new AudioClip(){name = "wrongButton"};
        game.playerWins = new AudioClip(){name = "playerWins"};
        return game;
    }

    // The labels of the buttons on the keypads that are shown
    private static List<string> ShownButtons(GameScript game){
        List<string> buttons = new List<string>();
        if (game.playerSelectKeypad.activeSelf) buttons.AddRange(playerSelectButtons);
        if (game.gameKeypad.activeSelf) buttons.AddRange(gameButtons);
        return buttons;
    }

    public static void Main(){
        GameScript game = BuildScene();

        // each line typed is one click, read on a thread of its own
        BlockingCollection<string> clicks = new BlockingCollection<string>();
        Thread reader = new Thread(() => {
            string line;
            while ((line = Console.ReadLine()) != null) clicks.Add(line.Trim());
            // This lets the frame loop end once the queued clicks are used up, because IsCompleted
            // turns true only when adding is complete and the queue is empty.
            clicks.CompleteAdding();
        });
        // A background thread does not keep the process alive, so a ReadLine still waiting does
        // not hold up exit when Main returns.
        reader.IsBackground = true;
        reader.Start();

        game.Start();
        Stopwatch clock = Stopwatch.StartNew();
        string shown = null;
        // the frames, after input ends, that take its last click and show what follows
        int lastFrames = 2;
        // The short-circuit || runs the countdown only after input is complete, which gives
        // exactly two extra frames.
        while (!clicks.IsCompleted || lastFrames-- > 0){
            // This is the real length of the previous frame, including the 33 ms sleep. The first
            // frame gets the near-zero time since the clock started.
            Time.deltaTime = (float)clock.Elapsed.TotalSeconds;
            clock.Restart();
            game.Update();

            List<string> buttons = ShownButtons(game);
            string screen = "----\n" + game.playerGui.text + "\n" + game.triesGui.text + "\n" + game.text.text
                + "\nKeypad: " + string.Join(" ", buttons);
            // a click is taken only once the screen has settled, as a player answers what is shown
            bool settled = screen == shown;
            // Since shown starts as null, the first frame always prints and is never settled.
            if (!settled) Console.WriteLine(shown = screen);

            Thread.Sleep(33);
            string click;
            // The click leaves the queue even when its label is on no shown keypad, so such a line
            // is dropped.
            if (settled && clicks.TryTake(out click) && buttons.Contains(click)) game.ReceiveInput(click);
        }
    }
}
