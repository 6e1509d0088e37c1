using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the Text or Image on this object to transparent, then deactivates the object.
/// </summary>
public class TextOrImageFader : MonoBehaviour
{
    public float fadeTime = 1f;

    public bool bFadingOut;

    Graphic graphic;
    float startAlpha;
    float fadeTimer;

    public void FadeOut()
    {
        bFadingOut = true;
        fadeTimer = 0f;
        graphic = GetComponent<Graphic>();
        if (graphic)
            startAlpha = graphic.color.a;
    }

    void Update()
    {
        if (!bFadingOut)
            return;

        fadeTimer += Time.deltaTime;
        if (graphic)
        {
            Color color = graphic.color;
            color.a = Mathf.Lerp(startAlpha, 0f, fadeTimer / fadeTime);
            graphic.color = color;
        }

        // bFadingOut stays set, so callers can tell a finished fade from one never started.
        if (fadeTimer >= fadeTime)
            gameObject.SetActive(false);
    }
}
