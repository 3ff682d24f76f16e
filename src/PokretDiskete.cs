/*
 * Sets pokreni on a Disketa found at start once a Player-tagged collider enters this trigger,
 * starting its delayed move.
 */
using UnityEngine;

public class PokretDiskete : MonoBehaviour
{
    Disketa disketa;
    
    void Start()
    {

        disketa = FindObjectOfType<Disketa>();



    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            disketa.pokreni = true;
        }
        
    }
}
