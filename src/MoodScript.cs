/*
 * Applies the effect of a used item: it counts uses per item number, then by ItemScript.good
 * either raises PostProcessingScript settings by the item's goodUse counts or lowers them by its
 * badUse counts, and flashes goodPanel or badPanel. PostProcessingScript must be on this same
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoodScript : MonoBehaviour
{

    public GameObject goodPanel;
    public GameObject badPanel;
    public int itemsMaxNum;

    [Space(10)]
    [SerializeField]
    private int[] itemsCount;

    private void Awake()
    {
        // Item numbers must lie in 0 to itemsMaxNum-1; a larger itemNum makes changeMood throw
        // when it increments the count.
        itemsCount = new int[itemsMaxNum];
        for(int i = 0; i < itemsMaxNum; i++)
        {
            itemsCount[i] = 0;
        }
    }

    public void changeMood(GameObject itemGameObject)
    {
        int itemNumber = itemGameObject.GetComponent<ItemScript>().itemNum;

        itemsCount[itemNumber]++;

        if (itemGameObject.GetComponent<ItemScript>().good)
        {
            positiveChange(itemGameObject);
            
            StartCoroutine(PanelFlash(goodPanel, 4f, 0.5f));
        }
        else
        {
            negativeChange(itemGameObject);
            
            StartCoroutine(PanelFlash(badPanel, 4f, 0.5f));
        }
    }

    /// <summary>
    /// The duration argument acts as a rate: alpha moves by deltaTime*duration per frame, so with 4
    /// and a target of 0.5 each half of the flash takes about 0.125 s.
    /// </summary>
    public IEnumerator PanelFlash(GameObject panel, float duration, float alpha)
    {
        CanvasGroup canvasGroup = panel.GetComponent<CanvasGroup>();
        while (canvasGroup.alpha < alpha)
        {
            canvasGroup.alpha += Time.deltaTime * duration;
            yield return null;
        }

        while (canvasGroup.alpha > 0)
        {
            canvasGroup.alpha -= Time.deltaTime * duration;
            yield return null;
        }

        canvasGroup.interactable = false;
        yield return null;
    }

    /// <summary>
    /// Index i of goodUse picks the effect (0 chromatic aberration, 1 saturation, 2 contrast, 3
    /// grain, 4 lens distortion, 5 vignette) and its value is how many UP steps to apply; for
    /// example {0,2,0,0,0,1} raises saturation twice and vignette once. The array needs at least
    /// six entries.
    /// </summary>
    public void positiveChange(GameObject obj)
    {
        GameObject gameManager = this.gameObject;
        PostProcessingScript postProcessing = gameManager.GetComponent<PostProcessingScript>();
        int[] goodEffectCounts = obj.GetComponent<ItemScript>().goodUse;

        for(int i = 0; i < 6; i++)
		{
			for(int j = 0; j < goodEffectCounts[i]; j++)
			{
				if(i == 0)
				{
					postProcessing.ChromaticAbberationUP();
				}
				else if(i == 1)
				{
					postProcessing.ColorGradingSaturationUP();
				}
					else if(i == 2)
				{
					postProcessing.ColorGradingContrastUP();
				}
				else if(i == 3)
				{
					postProcessing.GrainUP();
				}
				else if(i == 4)
				{
					postProcessing.LensDistortionUP();
				}
				else if(i == 5)
				{
					postProcessing.VignetteUP();
				}
			}
		}
    }

    /// <summary>
    /// Mirrors positiveChange, reading badUse and calling the DOWN step for each effect index.
    /// </summary>
    public void negativeChange(GameObject obj)
    {
        GameObject gameManager = this.gameObject;
        PostProcessingScript postProcessing = gameManager.GetComponent<PostProcessingScript>();
        int[] badEffectCounts = obj.GetComponent<ItemScript>().badUse;

        for(int i = 0; i < 6; i++)
		{
			for(int j = 0; j < badEffectCounts[i]; j++)
			{
				if(i == 0)
				{
					postProcessing.ChromaticAbberationDOWN();
				}
				else if(i == 1)
				{
					postProcessing.ColorGradingSaturationDOWN();
				}
					else if(i == 2)
				{
					postProcessing.ColorGradingContrastDOWN();
				}
				else if(i == 3)
				{
					postProcessing.GrainDOWN();
				}
				else if(i == 4)
				{
					postProcessing.LensDistortionDOWN();
				}
				else if(i == 5)
				{
					postProcessing.VignetteDOWN();
				}
			}
		}
    }
}
