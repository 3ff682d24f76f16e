using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroMenu : MonoBehaviour
{
    public void StartGame()
    {
        // Loads scene 2, the same index the end menus' Restart uses.
        SceneManager.LoadScene(2);
    }
}
