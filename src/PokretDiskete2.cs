/*
 * Sets pokreni2 on a Disketa2 found at start once a Player-tagged collider enters this trigger,
 * starting its x-axis movement.
 */
using UnityEngine;

public class PokretDiskete2 : MonoBehaviour
{
    Disketa2 disketa2;
    
    void Start()
    {

        disketa2 = FindObjectOfType<Disketa2>();



    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            disketa2.pokreni2 = true;
        }
        
    }
}
