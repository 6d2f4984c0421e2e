using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class MainManager : MonoBehaviour
{
    static public float animationSpeed = 1f;
    public Text message;
    public Button[] buttons;
    public ComputerHand cpu;
    public PlayerHand you;
    /// <summary>
    /// Static so the counts survive scene loads. The result scenes read them through getWins and
    /// getGPlayed.
    /// </summary>
    private static int wins = 0;
    private static int gplayed = 0;

    public void resetScore() {
        wins = 0;
        gplayed = 0;
    }

    public static string getWins() {
        return "Wins: " + wins;
    }
    public static string getGPlayed() {
        return "Games Played: " + gplayed;
    }

    public void changeScene(string nextScene) {
        // Fully qualified because the project's own SceneManager class hides Unity's.
        UnityEngine.SceneManagement.SceneManager.LoadScene(nextScene);
    }

    public void quit() {
        Application.Quit();
    }

    public void SelectionMade(string choice) {
        //lock our the selection while the game is running
        foreach (var button in buttons) {
            // Nothing here re-enables the buttons. They return only when a scene load recreates
            // them.
            button.interactable = false;
        }
        //generate cpu's choice
        cpu.setCpuChoice();
        //initiate the player's choice
        setPlayerChoice(choice);
        // Both choices must be set before RSB starts, since changeHands and whoWon read them.
        StartCoroutine(RSB());
    }

    private void changeHands() {
        cpu.setMaterial();
        you.setMaterial();
    }

    //fixed timing so the animation is the same every time
    private IEnumerator RSB() {
        //keep the hands moving
        cpu.Activate();
        you.Activate();
        //Start the game : 1st part of the loop
        cpu.UpDown = you.UpDown = 0;
        // Each 0/1 pair lasts 0.6 × animationSpeed seconds with equal halves, so the hands end
        // each pair where they began. At speed 1 the three pairs take 1.8 s, followed by a 1 s
        // pause.
        yield return new WaitForSeconds(animationSpeed * 0.3f);
        cpu.UpDown = you.UpDown = 1;
        yield return new WaitForSeconds(animationSpeed * 0.3f);
        //2nd part of the loop
        message.text = "Ro!";
        cpu.UpDown = you.UpDown = 0;
        yield return new WaitForSeconds(animationSpeed * 0.3f);
        cpu.UpDown = you.UpDown = 1;
        yield return new WaitForSeconds(animationSpeed * 0.3f);
        //3rd part of the loop
        message.text = "Sham!";
        cpu.UpDown = you.UpDown = 0;
        yield return new WaitForSeconds(animationSpeed * 0.3f);
        cpu.UpDown = you.UpDown = 1;
        yield return new WaitForSeconds(animationSpeed * 0.3f);
        //4th part of the game
        message.text = "Bo!";
        //hands stop moving
        cpu.DeActivate();
        you.DeActivate();
        //change hands according to who picked what
        changeHands();
        //wait a bit for the player to see who picked what
        yield return new WaitForSeconds(animationSpeed * 1f);
        //decide the winner and change scene to result page
        whoWon();
    }

    //convert the string to the player's choice number
    private void setPlayerChoice(string choice) {
        // 1 is Rock, 2 Paper, 3 Scissors, matching the CPU range. Any other string leaves you.RPS
        // unchanged.
        if (choice == "Rock") {
            you.RPS = 1;
        }
        if (choice == "Paper") {
            you.RPS = 2;
        }
        if (choice == "Scissors") {
            you.RPS = 3;
        }
    }

    private void whoWon() {
        // A draw counts as neither a game played nor a win. Reloading MainGame restarts the round.
        if (you.RPS == cpu.RPS) {
            //draw, Let's go again!
            changeScene("MainGame");
        } else {
            gplayed++;
            switch (you.RPS) {

                case 1:
                    if (cpu.RPS == 2) {
                        //You lose! :(
                        changeScene("Lose");
                    }
                    if (cpu.RPS == 3) {
                        //You won! :)
                        changeScene("Win");
                        // LoadScene finishes on a later frame, so this increment still lands
                        // before the Win scene's Start reads it.
                        wins++;
                    }
                    break;
                case 2:
                    if (cpu.RPS == 1) {
                        //You won! :)
                        changeScene("Win");
                        wins++;
                    }
                    if (cpu.RPS == 3) {
                        //You lose! :(
                        changeScene("Lose");
                    }
                    break;
                case 3:
                    if (cpu.RPS == 1) {
                        //You lose! :(
                        changeScene("Lose");
                    }
                    if (cpu.RPS == 2) {
                        //You won! :)
                        changeScene("Win");
                        wins++;
                    }
                    break;
            }
        }
    }
}
