using UnityEngine;

public class ItemScript : MonoBehaviour
{
    public int itemNum;
    public bool good;
    // Six slots each, as MoodScript maps them to the effects.
    public int[] goodUse;
    public int[] badUse;
    public int selectDistance;
    public AudioSource sound;
}
