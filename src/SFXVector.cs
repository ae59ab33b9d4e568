using System;
using UnityEngine;

/// <summary>
/// A looping sound effect, played on its own audio source.
/// </summary>
[Serializable]
public class SFXVector
{
    [SerializeField]
    private AudioSource _source;

    public bool IsPlaying { get { return _source.isPlaying; } }

    /// <summary>
    /// Stops the loop, fading it out over the time given.
    /// </summary>
    public void StopSFX(float fadeTime)
    {
        SFXManager.Instance.StartCoroutine(MusicManager.Fade(_source, 0f, fadeTime));
    }
}
