/*
 * Holds the level's interactive item objects, which Scenes.Level fills with both items.
 */
using UnityEngine;

public class CollectionScript : MonoBehaviour
{
    public GameObject[] interactiveItems;
}
