using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sound effects.
/// </summary>
public class SFXManager : MonoBehaviour
{
    private static SFXManager _instance;
    public static SFXManager Instance { get { return _instance; } }

    public SFXVector _introCorruptionVector;
    public SFXVector _seedFreakoutVector;

    [SerializeField]
    private AudioSource _oneShotSource;
    /// <summary>
    /// Each effect's clip, under the effect's name.
    /// </summary>
    [SerializeField]
    private List<AudioClip> _clips = new List<AudioClip>();

    private void Awake()
    {
        _instance = this;
    }

    public void PlayEmoji()
    {
        PlayOneShot("Emoji");
    }

    public void PlayEmojiBubble()
    {
        PlayOneShot("EmojiBubble");
    }

    public void PlayDiscovery()
    {
        PlayOneShot("Discovery");
    }

    public void PlayHeartPickup()
    {
        PlayOneShot("HeartPickup");
    }

    private void PlayOneShot(string effect)
    {
        AudioClip clip = _clips.Find(c => c.name == effect);
        if (clip != null)
        {
            _oneShotSource.PlayOneShot(clip);
        }
    }
}
