/*
 * Once pokreni is set, counts fixed steps and, after more than 120 of them, slides the object
 * along z at speed per second; a Player-tagged collider entering destroys it.
 */
using UnityEngine;

public class Disketa : MonoBehaviour
{
    public bool pokreni;
    public float speed;
    private float brojac;

    void FixedUpdate()
    {
            if (pokreni)
            {
                brojac = brojac + 1;
            if (brojac > 120)
            {
                transform.position += new Vector3(0, 0, speed * Time.deltaTime);
                }
            }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {

            Destroy(gameObject);
        }
    }
}
