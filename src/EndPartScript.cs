/*
 * On the Player-tagged object's first entry, sets the player's endGame flag and runs a sequence on
 * the Game Manager's GeneralScript: fade out, wait frame by frame for faded, call endPart with
 * both sounds, then fade again. ended blocks any repeat.
 */
using System.Collections;
using UnityEngine;

public class EndPartScript : MonoBehaviour
{
    public AudioSource goodSound;
    public AudioSource badSound;
    private bool ended;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && !ended)
        {
            ended = true;
            other.gameObject.GetComponent<PlayerScript>().endGame = true;
            GeneralScript general = GameObject.Find("Game Manager").GetComponent<GeneralScript>();
            general.StartCoroutine(EndPart(general));
        }
    }

    IEnumerator EndPart(GeneralScript general)
    {
        general.StartCoroutine(general.FadeOut());
        while (!general.faded)
        {
            yield return null;
        }
        general.endPart(goodSound, badSound);
        general.StartCoroutine(general.DoFade());
    }
}
