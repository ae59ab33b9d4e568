using UnityEngine;

/// <summary>
/// Plays the ambient sound of the current biome.
/// </summary>
public class AmbienceMixerManager : MonoBehaviour
{
    private static AmbienceMixerManager _instance;
    public static AmbienceMixerManager Instance { get { return _instance; } }

    [SerializeField]
    private AudioSource _ambience;

    private Biome _currentBiome = Biome.None;
    public Biome CurrentBiome { get { return _currentBiome; } }

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Plays the biome's ambience; Biome.None silences it.
    /// </summary>
    public void ChangeBiome(Biome biome)
    {
        _currentBiome = biome;
        if (biome == Biome.None)
        {
            _ambience.Stop();
        }
        else
        {
            _ambience.Play();
        }
    }
}
