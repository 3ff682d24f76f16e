/*
 * While pokreni2 is set, moves the object along x at speed units per second; a Player-tagged
 * collider entering its trigger destroys it.
 */
using UnityEngine;

public class Disketa2 : MonoBehaviour
{
    public bool pokreni2;
    public float speed;

    void Update()
    {
        if (pokreni2)
        {
            transform.position += new Vector3(speed * Time.deltaTime, 0, 0);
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
