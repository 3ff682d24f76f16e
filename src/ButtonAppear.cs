using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ButtonAppear : MonoBehaviour
{
    public GameObject StartButton;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(HideAndShow(3f));
       
    } 

    // Update is called once per frame
    void Update()
    {
        
    }
    IEnumerator HideAndShow(float delay)
    {
        // Hidden first so it cannot be clicked during the delay; shown again after three seconds.
        StartButton.SetActive(false);
        yield return new WaitForSeconds(delay);
        StartButton.SetActive(true);
    }
}
