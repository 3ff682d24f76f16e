/*
 * Plays the assigned AudioSource once when the object starts.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour
{
    public AudioSource sound;
    private void Start()
    {
        sound.Play();
    }
}
