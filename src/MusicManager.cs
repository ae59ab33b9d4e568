using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the music of the current biome, in layers, and the music of the room the player is in.
/// </summary>
public class MusicManager : MonoBehaviour
{
    private const float FADE_TIME = 1f;

    private static MusicManager _instance;
    public static MusicManager Instance { get { return _instance; } }

    [SerializeField]
    private AudioSource _biomeLayer;
    [SerializeField]
    private AudioSource _roomMusic;

    private Coroutine _layerFade;

    private Biome _currentBiome = Biome.None;
    public Biome CurrentBiome { get { return _currentBiome; } }

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Switches the music to the biome's. Biome.None stops it. Unless the time is maintained, the new
    /// music starts from its beginning; it can fade in; the same biome only restarts when forced.
    /// </summary>
    public void ChangeBiome(Biome biome, bool maintainTime = false, bool fadeIn = false, bool forceRestart = false)
    {
        if (biome == _currentBiome && !forceRestart)
        {
            return;
        }
        _currentBiome = biome;
        if (_layerFade != null)
        {
            StopCoroutine(_layerFade);
        }
        if (biome == Biome.None)
        {
            _biomeLayer.Stop();
            return;
        }
        if (!maintainTime)
        {
            _biomeLayer.time = 0f;
        }
        _biomeLayer.volume = fadeIn ? 0f : 1f;
        _biomeLayer.Play();
        if (fadeIn)
        {
            _layerFade = StartCoroutine(Fade(_biomeLayer, 1f, FADE_TIME));
        }
    }

    public void FadeOutRoom(bool instant)
    {
        StartCoroutine(Fade(_roomMusic, 0f, instant ? 0f : FADE_TIME));
    }

    public void FadeCurrentLayer()
    {
        _layerFade = StartCoroutine(Fade(_biomeLayer, 0f, FADE_TIME));
    }

    /// <summary>
    /// Moves the source's volume to the target over the duration; a source faded to silence stops.
    /// </summary>
    public static IEnumerator Fade(AudioSource source, float volume, float duration)
    {
        float start = source.volume;
        for (float t = 0f; t < duration; t += Time.unscaledDeltaTime)
        {
            source.volume = Mathf.Lerp(start, volume, t / duration);
            yield return null;
        }
        source.volume = volume;
        if (volume <= 0f)
        {
            source.Stop();
        }
    }
}
