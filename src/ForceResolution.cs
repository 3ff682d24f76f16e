/*
 * Keeps its object across scene loads and requests fullscreen 1920 by 1080 output.
 */
using UnityEngine;

public class ForceResolution : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        Screen.SetResolution(1920, 1080, true);
    }
}
