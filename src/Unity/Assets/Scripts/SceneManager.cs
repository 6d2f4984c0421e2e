/*
 * Shows MainManager's static win and game counts when the scene starts; it names Unity's
 * SceneManager in full because this class has the same name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneManager : MonoBehaviour
{
    public Text wins;
    public Text gPlayed;

    void Start() {
        wins.text = MainManager.getWins();
        gPlayed.text = MainManager.getGPlayed();
    }

    public void changeScene(string nextScene) {
        UnityEngine.SceneManagement.SceneManager.LoadScene(nextScene);
    }

    public void quit() {
        Application.Quit();
    }
}
