using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The full-screen image that fades the game out to black and back in.
/// </summary>
public class FadeImage : MonoBehaviour
{
    public static FadeImage instance;

    private Image _image;
    private Coroutine _fade;
    private bool _tweening;

    private void Awake()
    {
        instance = this;
        _image = GetComponent<Image>();
    }

    /// <summary>
    /// Fades to black over the duration, in scaled time unless told to ignore the time scale.
    /// </summary>
    public void FadeOut(float duration, bool ignoreTimeScale = false)
    {
        FadeTo(1f, duration, ignoreTimeScale);
    }

    public void FadeIn(float duration)
    {
        FadeTo(0f, duration, false);
    }

    public bool IsFadeTweeningOrBlack()
    {
        return _tweening || _image.color.a >= 1f;
    }

    private void FadeTo(float alpha, float duration, bool ignoreTimeScale)
    {
        if (_fade != null)
        {
            StopCoroutine(_fade);
        }
        _fade = StartCoroutine(FadeRoutine(alpha, duration, ignoreTimeScale));
    }

    private IEnumerator FadeRoutine(float alpha, float duration, bool ignoreTimeScale)
    {
        _tweening = true;
        float start = _image.color.a;
        for (float t = 0f; t < duration; t += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime)
        {
            _image.SetAlpha(Mathf.Lerp(start, alpha, t / duration));
            yield return null;
        }
        _image.SetAlpha(alpha);
        _tweening = false;
    }
}
