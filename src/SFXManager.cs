/*
 * Plays named one-shot effects through a single AudioSource and drives three SFXVector channels.
 * Each Play method passes a fixed name to PlayOneShot, which looks the clip up in _clips. Scenes
 * builds that list from its SoundEffects names and wires the sources before the object wakes. The
 * last instance to wake becomes Instance.
 */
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
    public SFXVector _laserVector;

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

    /// <summary>
    /// The laser loop plays while something asks for it each frame.
    /// </summary>
    private void LateUpdate()
    {
        // LateUpdate follows every Update of the frame, so anything that asks in Update has asked
        // by the time this runs. _laserVector must be assigned before the object wakes.
        _laserVector.PlayWhileRequested();
    }

    public void PlayLaserStart()
    {
        PlayOneShot("LaserStart");
    }

    public void PlayBombExplode()
    {
        PlayOneShot("BombExplode");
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

    public void PlayMcGuffinPickup()
    {
        PlayOneShot("McGuffinPickup");
    }

    public void PlayFallSequenceKlunk()
    {
        PlayOneShot("FallSequenceKlunk");
    }

    public void PlayTSBlink1()
    {
        PlayOneShot("TSBlink1");
    }

    public void PlayTSBlink2()
    {
        PlayOneShot("TSBlink2");
    }

    public void PlayTSBlink3()
    {
        PlayOneShot("TSBlink3");
    }

    private void PlayOneShot(string effect)
    {
        // Takes the first clip with exactly that name. For a name with no clip, Find returns null
        // and the effect is skipped silently.
        AudioClip clip = _clips.Find(c => c.name == effect);
        if (clip != null)
        {
            // PlayOneShot lets effects overlap on the one source instead of cutting each other
            // off.
            _oneShotSource.PlayOneShot(clip);
        }
    }
}
