// The start: does Unity's part for the game and no more. It builds the scenes MainGame, Win and Lose as the
// objects that they hold, runs the frame loop, shows the screen and clicks the button whose name the player types.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Scenes = UnityEngine.SceneManagement.SceneManager;

public class Game
{
    /// <summary>
    /// Buttons and materials are both built in this order, so choice n (1 to 3) sits at index n - 1
    /// in each.
    /// </summary>
    static string[] choices = { "Rock", "Paper", "Scissors" };

    public static void Main() {
        Build();
        // Only queues the scene; the first Loop.Step builds it.
        Scenes.LoadScene("MainGame");
        string shown = null;
        // Each pass runs one step and prints the screen only when it changed. It waits for a name
        // only once nothing is loading and no coroutine waits, so timed steps play out without
        // input; end of input ends the loop.
        while (!Application.quitting) {
            Loop.Step();
            if (Screen() != shown) {
                shown = Screen();
                Console.WriteLine(shown);
            }
            if (Loop.idle) {
                var name = Console.ReadLine();
                if (name == null) {
                    break;
                }
                Click(name.Trim());
            }
        }
    }

    public static void Build() {
        // Win and Lose share one builder; only the scene title printed by Screen tells them apart.
        Scenes.scenes["MainGame"] = MainGame;
        Scenes.scenes["Win"] = Result;
        Scenes.scenes["Lose"] = Result;
    }

    static void MainGame() {
        var main = new GameObject("MainManager").AddComponent<MainManager>();
        main.message = new GameObject("Message").AddComponent<Text>();
        main.cpu = Hand<ComputerHand>("Computer");
        main.cpu.materials = Materials();
        main.you = Hand<PlayerHand>("You");
        main.you.materials = Materials();
        // Each lambda keeps its own choice; these objects are made before Reset and Quit, so they
        // list first on screen.
        main.buttons = choices.Select(choice => AddButton(choice, () => main.SelectionMade(choice))).ToArray();
        AddButton("Reset", main.resetScore);
        AddButton("Quit", main.quit);
    }

    static void Result() {
        var result = new GameObject("SceneManager").AddComponent<SceneManager>();
        result.wins = new GameObject("Wins").AddComponent<Text>();
        result.gPlayed = new GameObject("Games Played").AddComponent<Text>();
        AddButton("Play Again", () => result.changeScene("MainGame"));
        AddButton("Quit", result.quit);
    }

    /// <summary>
    /// The Renderer added here is what Screen prints for a hand, as its name and material name; a
    /// null material prints as an empty name.
    /// </summary>
    static T Hand<T>(string name) where T : Component, new() {
        var hand = new GameObject(name);
        hand.AddComponent<Renderer>();
        return hand.AddComponent<T>();
    }

    //art is a blank placeholder: a material with only a name
    static Material[] Materials() {
        // Each call makes new materials, so the two hands never share one.
        return choices.Select(choice => new Material { name = choice }).ToArray();
    }

    static Button AddButton(string name, Action onClick) {
        var button = new GameObject(name).AddComponent<Button>();
        button.onClick = onClick;
        return button;
    }

    public static string Screen() {
        var lines = new List<string> { "== " + Scenes.active + " ==" };
        foreach (var o in GameObject.scene) {
            foreach (var component in o.components) {
                if (component is Text text) {
                    lines.Add(text.text);
                }
                if (component is Renderer renderer) {
                    lines.Add(o.name + ": " + renderer.material?.name);
                }
                if (component is Button button) {
                    lines.Add("[" + o.name + "]" + (button.interactable ? "" : " (locked)"));
                }
            }
        }
        return string.Join("\n", lines);
    }

    //Unity passes a click on only while the button is interactable
    public static void Click(string name) {
        // The first object in creation order whose Button's object name matches exactly, case
        // included, wins.
        var button = GameObject.scene.Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null && b.gameObject.name == name);
        if (button == null) {
            Console.WriteLine("There is no button " + name + ".");
        } else if (button.interactable) {
            button.onClick();
        }
    }
}
