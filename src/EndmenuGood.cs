/*
 * Unlocks and shows the cursor when the scene starts, and gives buttons handlers that load scene
 * 2, load scene 0 or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndmenuGood : MonoBehaviour
{
    void Start()
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    public void Restart()
    {
        SceneManager.LoadScene(2);
    }

    public void MainMenu()
    {
        SceneManager.LoadScene(0);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
