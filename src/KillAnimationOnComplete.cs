/*
 * Offers two parameterless methods: one destroys this object and the other fades the screen image
 * out over one second.
 */
using UnityEngine;
using DG.Tweening;

public class KillAnimationOnComplete : MonoBehaviour
{
    void KillAnimation()
    {
        Destroy(gameObject);
    }

    void FadeOut()
    {
        FadeImage.instance.FadeOut(1f, false);
    }
}
