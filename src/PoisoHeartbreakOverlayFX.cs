/*
 * Plays a one-shot overlay on Awake: the image punches in scale for half a second, fades to
 * transparent over one second, then destroys its object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PoisoHeartbreakOverlayFX : MonoBehaviour
{
    Image _image;

    void Awake()
    {
        _image = GetComponent<Image>();
        _image.rectTransform.DOPunchScale(Vector3.one, .5f, 10, 1f).OnComplete(FadeOut);
    }

    void FadeOut()
    {
        _image.DOFade(0f, 1f).OnComplete(DestroySelf);
    }

    void DestroySelf()
    {
        Destroy(gameObject);
    }
}
