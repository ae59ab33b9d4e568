using System;
using UnityEngine;

/// <summary>
/// Where a biome sits in the world.
/// </summary>
[Serializable]
public class BiomeSpawnData
{
    public Transform _topOfBiomeTransform;
}
