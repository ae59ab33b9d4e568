using UnityEngine;

/// <summary>
/// Lays out the mountain: where each biome lies, the bottom of the world, and how far the
/// environment is kept alive around the player.
/// </summary>
public class WorldSpawner : MonoBehaviour
{
    private static WorldSpawner _instance;
    public static WorldSpawner Instance { get { return _instance; } }

    public BiomeSpawnData _forestSpawnData;
    public BiomeSpawnData _summitBossSpawnData;
    public Transform _bottomOfWorldTransform;
    public float _environmentCullDistance = 2160f;
    public GameObject _baseCamp;

    private void Awake()
    {
        _instance = this;
    }
}
