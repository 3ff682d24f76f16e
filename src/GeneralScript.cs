/*
 * Fades fadePanel's CanvasGroup from opaque to clear at start and back to opaque on request, makes
 * selected objects glow by lerping their material alpha, and at the end either opens the door or
 * shows omcha, depending on PostProcessingScript.isHealthy. startSelect and endSelect only store a
 * request in shared fields (obj, the two colors and the flags), and the next Update turns it into
 * one color-lerp coroutine. PostProcessingScript must sit on the same object for endPart to work.
 */
using System.Collections;
using UnityEngine;

public class GeneralScript : MonoBehaviour
{

    public GameObject fadePanel;
    public float timeToPanelFade;

    public float timeToFade;
    public float selectGlowStrength;

    public GameObject closedDoor;
    public GameObject openedDoor;
    public GameObject omcha;

    private bool isFading;
    private bool start;
    private bool end;
    
    
    GameObject obj;

    Color alphaColor;
    Color fullColor;

    public bool faded;

    public void Start()
    {
        isFading = false;
        
        StartCoroutine(DoFade());
    }

    /// <summary>
    /// Alpha drops by deltaTime/3 each frame, so the panel clears in about 3 seconds.
    /// </summary>
    public IEnumerator DoFade()
    {
        CanvasGroup canvasGroup = fadePanel.GetComponent<CanvasGroup>();
        canvasGroup.alpha = 1;
        while (canvasGroup.alpha > 0)
        {
            canvasGroup.alpha -= Time.deltaTime / 3;
            yield return null;
        }
        canvasGroup.interactable = false;
        yield return null;
    }

    /// <summary>
    /// Alpha rises by deltaTime/5 each frame, about 5 seconds; faded stays false until the panel is
    /// fully opaque, so callers can poll it.
    /// </summary>
    public IEnumerator FadeOut()
    {
        CanvasGroup canvasGroup = fadePanel.GetComponent<CanvasGroup>();
        faded = false;
        canvasGroup.alpha = 0f;
        while (canvasGroup.alpha < 1)
        {
            canvasGroup.alpha += Time.deltaTime / 5;
            yield return null;
        }
        canvasGroup.interactable = false;
        faded = true;
        yield return null;
    }

    public void Update()
    {
        // isFading makes each select request start exactly one coroutine; start or end picks the
        // direction.
        if (isFading)
        {
            if(start)
            {
                // The object is activated before the fade-in so the lerp is visible.
                obj.SetActive(true);
                
                StartCoroutine(Lerp_MeshRenderer_Color(obj.GetComponent<MeshRenderer>(), timeToFade, alphaColor, fullColor));
                
                isFading = false;
            }
            else if(end)
            {
                StartCoroutine(Lerp_MeshRenderer_Color(obj.GetComponent<MeshRenderer>(), timeToFade, fullColor, alphaColor));
                
                isFading = false;
            }
        }
    }

    /// <summary>
    /// A healthy state plays goodSound and swaps the closed door for the opened one; otherwise
    /// badSound plays and omcha is shown.
    /// </summary>
    public void endPart(AudioSource goodSound, AudioSource badSound)
    {
        if(this.gameObject.GetComponent<PostProcessingScript>().isHealthy())
        {
            goodSound.Play();
            closedDoor.SetActive(false);
            openedDoor.SetActive(true);
        }
        else
        {
            badSound.Play();
            omcha.SetActive(true);
        }
    }

    public void startSelect(GameObject gameObject)
    {
        // A request still pending from this frame starts first, so it is not overwritten.
        Update();
        obj = gameObject;

        // Both colors keep the material's RGB and differ only in alpha, so the lerp changes
        // transparency alone, from 0 up to selectGlowStrength.
        fullColor = obj.GetComponent<MeshRenderer>().material.color;
        fullColor.a = selectGlowStrength;

        alphaColor = obj.GetComponent<MeshRenderer>().material.color;
        alphaColor.a = 0;

        isFading = true;
        start = true;
        end = false;
    }

    /// <summary>
    /// Unlike startSelect this does not flush a pending request, so a start queued in the same
    /// frame is replaced by this fade-out.
    /// </summary>
    public void endSelect(GameObject gameObject)
    {
        obj = gameObject;

        fullColor = obj.GetComponent<MeshRenderer>().material.color;
        fullColor.a = selectGlowStrength;

        alphaColor = obj.GetComponent<MeshRenderer>().material.color;
        alphaColor.a = 0;

        isFading = true;
        start = false;
        end = true;
    }

    /// <summary>
    /// Each step waits for frame end and uses elapsed/duration as t; with duration 0.5, 0.25 s
    /// elapsed gives the halfway color. It stops when the renderer is destroyed or the duration has
    /// passed, and Color.Lerp clamps t so the last step lands on the target.
    /// </summary>
    IEnumerator Lerp_MeshRenderer_Color(MeshRenderer target_MeshRender, float lerpDuration, Color startLerp, Color targetLerp)
    {
        float lerpStart_Time = Time.time;
        bool lerping = true;

        while (lerping)
        {
            yield return new WaitForEndOfFrame();
            float timeSinceLerpStarted = Time.time - lerpStart_Time;

            if (target_MeshRender != null)
            {
                target_MeshRender.material.color = Color.Lerp(startLerp, targetLerp, timeSinceLerpStarted / lerpDuration);
            }
            else
            {
                lerping = false;
            }

            if (timeSinceLerpStarted >= lerpDuration)
            {
                lerping = false;
            }
        }
    }
}
