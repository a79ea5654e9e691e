/*
 * Drives an overlay Image for fades: black fades for in-scene transitions, a white splash fade
 * before scene loads, and a loading bar that GTTSceneManager fills. On Awake the overlay starts
 * clear when arriving in main from main or from no scene; otherwise it fades the splash away over
 * one second. Fades are coroutines that lerp the color, and the in-scene one also pauses time at
 * black while UserPrefs.isActivity is set, then resumes it once clear. The static instance is set
 * only while the component is enabled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class FadeInFadeOut : MonoBehaviour
{
    public Sprite splashSprite;

    public static FadeInFadeOut instance;

    private Image m_Image;
    private Color whiteColor, blackColor, clearColor;

    public GameObject loading;
    public Image fillBar;
    public GameObject[] deletableObjsOnSceneChange;

    private void Awake()
    {
        m_Image = GetComponent<Image>();
        whiteColor = new Vector4(1, 1, 1, 1);
        blackColor = new Vector4(0, 0, 0, 1);
        clearColor = new Vector4(1, 1, 1, 0);
        m_Image.color = whiteColor;

        if (GTTSceneManager.instance
            && GTTSceneManager.instance.currentScene == SceneName.main
            && (GTTSceneManager.instance.previousScene == SceneName.main
            || GTTSceneManager.instance.previousScene == SceneName.none))
        {
            m_Image.color = clearColor;
            m_Image.sprite = null;
        }
        else
        {
            StartCoroutine(FadeThrough(whiteColor, clearColor, 1));
        }
    }

    public void FadeOutFadeIn()
    {
        FadeOut();
        // The fade-out takes about one second, so FadeIn starts after it has finished. The pending
        // call also makes IsInvoking("FadeIn") true in FadeThrough, which stops time from being
        // paused between the two fades.
        Invoke("FadeIn", 1.5f);
    }

    public void FadeIn()
    {
        if (GTTInfoManager.instance)
        {
            GTTInfoManager.instance.GetComponent<Canvas>().enabled = true;
        }
        DebugNew.Log("fadeIn");
        StartCoroutine(FadeThrough(blackColor, clearColor, 0));
    }

    public void FadeOut()
    {
        if (GTTInfoManager.instance)
        {
            GTTInfoManager.instance.GetComponent<Canvas>().enabled = false;
        }
        DebugNew.Log("fadeOut");
        StartCoroutine(FadeThrough(clearColor, blackColor, 0));
    }

    public void SceneSwitchFadeOut()
    {
        if (GTTInfoManager.instance)
        {
            GTTInfoManager.instance.GetComponent<Canvas>().enabled = false;
        }
        m_Image.sprite = splashSprite;
        StartCoroutine (SwitchSceneFadeThrough(clearColor, whiteColor, 0));
    }

    IEnumerator SwitchSceneFadeThrough(Color startColor, Color endColor, float startDelay)
    {
        m_Image.enabled = true;
        yield return new WaitForSeconds(startDelay);

        m_Image.color = startColor;
        float t = 0;

        while (t < 1)
        {
            yield return null;
            // Uses scaled time and leaves the splash sprite in place at the end, so the splash
            // stays up while the scene loads.
            t += Time.deltaTime;
            m_Image.color = Color.Lerp(startColor, endColor, t);
        }
    }

    private IEnumerator FadeThrough(Color startColor, Color endColor, float startDelay)
    {
        m_Image.enabled = true;
        yield return new WaitForSeconds(startDelay);

        m_Image.color = startColor;
        float t = 0;

        while (t < 1)
        {
            yield return null;
            // Unscaled time lets a fade-in finish even while Time.timeScale is 0.
            t += Time.unscaledDeltaTime;
            m_Image.color = Color.Lerp(startColor, endColor, t);
        }

        m_Image.color = endColor;
        m_Image.sprite = null;

        // Freezes time only at a black screen that is not about to fade back in; clearing restores
        // time and ends the activity.
        if(UserPrefs.isActivity && endColor == blackColor && !IsInvoking("FadeIn"))
        {
            Time.timeScale = 0;
        }
        else if (UserPrefs.isActivity && endColor == clearColor)
        {
            Time.timeScale = 1;
            UserPrefs.isActivity = false;
        }
    }

    public void LoadingActiveState(bool newValue)
    {
        loading.SetActive(newValue);
    }

    public void UpdateFillAmount(float newFillAmount)
    {
        fillBar.fillAmount = newFillAmount;
    }

    void OnEnable()
    {
        instance = this;
    }

    void OnDisable()
    {
        instance = null;
    }
}
