using UnityEngine;
using UnityScript.Lang;
using UnityEngine.UI;
using Boo.Lang;

[System.Serializable]
[RequireComponent(typeof (AudioSource))]
public class GameScript : MonoBehaviour{
    public string buttonPressed;

    public string gameStatus;
    public int numberOfPlayers;

    //turn 0 indicates no player has played this game yet

    //turns should start at 1 and go to numberOfPlayers
    //with no 0 except at game start

    //tries starts at 3 and then counts down to 0
    //tries counts down every time the player guesses the sequence wrong

    public Array tries;
    public int turn;

    public Array sequenceTrue;
    public Array sequenceTry;
    public int tryPos;
    //a tryPos (for playing the game) is the last number that has been
    //guessed correct in this round, or the position of the number that the player needs to guess next

    public float gameOverTimer;
    public string winner;
    public string lastNumber;

    public Text playerGui;
    public Text triesGui;
    public Text text;

    public GameObject playerSelectKeypad;
    public GameObject gameKeypad;

    public AudioClip correctButton;
    public AudioClip wrongButton;
    public AudioClip playerWins;

    // Use this for initialization
    public virtual void Start(){
        gameStatus = "Clear Memory";
    }

    // Update is called once per frame
    public virtual void Update(){
        // gameStatus drives the game. Each state handler waits for buttonPressed, which
        // ReceiveInput sets, and clears it once the press is used.
        switch (this.gameStatus){
            case "Clear Memory":
                this.ClearMemory();
                break;
            case "Select Players":
                this.SelectPlayers();
                break;
            case "First Number":
                this.FirstNumber();
                break;
            case "Play Game":
                this.PlayGame();
                break;
            case "Set New Number":
                this.SetNewNumber();
                break;
            case "Game Over":
                this.GameOver();
                break;
        }
        // These run every frame after the state handler, whatever the state.
        this.PrintToScreen();
        this.WhoIsPlaying();

        print("Game Status: " + gameStatus);
        print("Sequence: " + sequenceTrue.join(", "));
        print("Sequence True Length: " + sequenceTrue.length);
        print("Sequence Try Length: " + sequenceTry.length);
        print("Last Number: " + lastNumber);
    }

    public virtual void ClearMemory(){
        numberOfPlayers = 0;
        tries = new Array();
        tryPos = 0;
        turn = 0;

        sequenceTrue = new Array();
        sequenceTry = new Array();

        text.text = string.Empty;
        playerGui.text = string.Empty;
        triesGui.text = string.Empty;
        buttonPressed = string.Empty;

        gameOverTimer = 0;
        winner = string.Empty;
        lastNumber = string.Empty;

        this.gameStatus = "Select Players";
    }

    public virtual void SelectPlayers(){
        playerSelectKeypad.SetActive(true);
        gameKeypad.SetActive(false);
        text.text = "Select number of players:_";

        // Only "2", "3" and "4" set a player count. Any other key leaves numberOfPlayers at 0, so
        // this state stays active.
        if (!buttonPressed.Equals(string.Empty)){
            GetComponent<AudioSource>().PlayOneShot(correctButton);
            if (buttonPressed.Equals("2"))
                numberOfPlayers = 2;
            else if (buttonPressed.Equals("3"))
                numberOfPlayers = 3;
            else if (buttonPressed.Equals("4"))
                numberOfPlayers = 4;
        }
        if (numberOfPlayers != 0){
            buttonPressed = string.Empty;
            turn = 1;
            for (int i = 0; i < numberOfPlayers; i++){
                //stting the initial tries for every player
                tries.Push(3);
            }
            this.gameStatus = "First Number";
        }
    }

    public virtual void FirstNumber(){
        text.text = "Select the first number!";
        playerSelectKeypad.SetActive(false);
        gameKeypad.SetActive(true);

        if (!buttonPressed.Equals(string.Empty)){
            GetComponent<AudioSource>().PlayOneShot(correctButton);
            sequenceTrue.Push(buttonPressed);
            lastNumber = buttonPressed;
            buttonPressed = string.Empty;
            text.text = string.Empty;
            this.gameStatus = "Play Game";
            // Player 1 picks the first number, then the turn moves to player 2, who must guess it.
            this.SetNextPlayerTurn();
        }
    }

    public virtual void PlayGame(){
        // A player with no tries left is skipped. Only one player is skipped per frame, so a run
        // of eliminated players is passed over across several frames.
        if ((int)tries[turn - 1] <= 0) this.SetNextPlayerTurn();

        //controls how the the sequence to be displayed will appear
        //depending on the number of plays
        Array sequenceShown = new Array();

        //adds the sequence of the guessed numbers
        for (int ctr = 0; ctr < sequenceTry.length; ctr++)
            sequenceShown.Add(sequenceTry[ctr]);

        // Numbers not yet guessed show as "#". For example, a sequence of 4 with 1 correct guess
        // shows that guess followed by "###".
        int difference = sequenceTrue.length - sequenceTry.length;
        for (int i = 0; i < difference; i++){
            //adds the "unknown" symbol
            sequenceShown.Add("#");
        }

        //when there hasn't been match, text will display the lastNumber played
        if (sequenceTry.length <= 0) text.text = sequenceShown.join(string.Empty) + "\n" + "Last Number: " + lastNumber;
        else text.text = sequenceShown.join(string.Empty);

        //cases for correct and incorrect player results
        if (!buttonPressed.Equals(string.Empty) && buttonPressed.Equals(sequenceTrue[tryPos])){
            GetComponent<AudioSource>().PlayOneShot(correctButton);
            sequenceTry[tryPos] = buttonPressed;
            tryPos++;
            buttonPressed = string.Empty;
        }else if (!buttonPressed.Equals(string.Empty) && !buttonPressed.Equals(sequenceTrue[tryPos])){
            GetComponent<AudioSource>().PlayOneShot(wrongButton);
            sequenceTry = new Array();
            tryPos = 0;
            buttonPressed = string.Empty;
            tries[turn - 1] = (int)tries[turn - 1] - 1;
        }

        //the sequence has been completed
        if (sequenceTry.length == sequenceTrue.length){
            tryPos = 0;
            buttonPressed = string.Empty;
            this.gameStatus = "Set New Number";
        }
    }

    public virtual void GameOver(){
        gameOverTimer += Time.deltaTime;

        text.text = winner + " has won the game!";
        // The result stays on screen for about 5 seconds before everything resets.
        if (gameOverTimer > 5) this.gameStatus = "Clear Memory";
    }

    public virtual void PrintToScreen(){
        // Turn 0 means no game is in progress, and tries[turn - 1] would index -1.
        if (turn != 0){
            playerGui.text = "Player " + turn;
            triesGui.text = "Tries: " + tries[turn - 1];
        }else{
            playerGui.text = string.Empty;
            triesGui.text = string.Empty;
        }
    }

    public virtual void ReceiveInput(string button){
        buttonPressed = button;
    }

    public virtual void SetNextPlayerTurn(){
        buttonPressed = string.Empty;
        tryPos = 0;
        sequenceTry = new Array();
        // Turns wrap around, so with 3 players turn 3 goes back to 1.
        if (turn + 1 <= numberOfPlayers)
            turn++;
        else
            turn = 1;
    }

    public virtual void WhoIsPlaying(){
        int playerCount = 0;
        string whoIsPlaying = null;

        // A player stays in the game while their tries are above 0. When exactly one is left, that
        // player wins.
        for (int i = 0; i < numberOfPlayers; i++){
            int playerTries = (int)tries[i];
            if (playerTries > 0){
                playerCount += 1;
                whoIsPlaying = "Player " + (i + 1);
            }
        }

        // Requiring a status other than "Game Over" stops the win sound and winner from being set
        // again every frame. "Clear Memory" is excluded because GameOver switches to it earlier in
        // the same Update, while tries still hold the finished game's counts.
        if (playerCount == 1 && !gameStatus.Equals("Game Over") && !gameStatus.Equals("Clear Memory")){
            winner = whoIsPlaying;
            this.gameStatus = "Game Over";
            GetComponent<AudioSource>().PlayOneShot(playerWins);
        }

        print("Number of players: " + playerCount);
    }

    public virtual void SetNewNumber(){
        //all player see the sequenceTrue
        text.text = sequenceTrue.join(string.Empty) + "\n" + "Select new number:_";

        //the player can update the sequence
        if (!buttonPressed.Equals(string.Empty)){
            GetComponent<AudioSource>().PlayOneShot(correctButton);
            lastNumber = buttonPressed;
            sequenceTrue.Add(buttonPressed);
            buttonPressed = string.Empty;
            this.gameStatus = "Play Game";
            this.SetNextPlayerTurn();
        }
    }

    // Game Status values
    // Clear Memory
    // Select Players
    // First Number
    // Play Game
    // Set New Number
    // Game Over
    public virtual void Main(){
    }
}
