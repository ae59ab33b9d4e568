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

    /// <summary>
    /// Asks for the loop to play this frame.
    /// </summary>
    public bool _playSound;

    public bool IsPlaying { get { return _source.isPlaying; } }

    /// <summary>
    /// Plays the loop while it is asked for, stops it once it is not, and clears the request.
    /// </summary>
    public void PlayWhileRequested()
    {
        if (_playSound && !_source.isPlaying)
        {
            _source.volume = 1f;
            _source.Play();
        }
        else if (!_playSound && _source.isPlaying)
        {
            _source.Stop();
        }
        _playSound = false;
    }

    /// <summary>
    /// Stops the loop, fading it out over the time given.
    /// </summary>
    public void StopSFX(float fadeTime)
    {
        SFXManager.Instance.StartCoroutine(MusicManager.Fade(_source, 0f, fadeTime));
    }
}
