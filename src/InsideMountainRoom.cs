/*
 * Base room for the inside of a mountain, holding its top and bottom transforms. On Start it
 * recolours every child side wall for the inside biome. InitAsync and ResetState do nothing here,
 * so subclasses override them to add setup and reset work.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InsideMountainRoom : MonoBehaviour
{
    [Header("Inside Mountain Room Properties")]
    public Transform _bottomOfRoomTransform;
    public Transform _topOfRoomTransform;

    [System.NonSerialized]
    public Biome _ownerBiome;

    [System.NonSerialized]
    public VineguardRoomContents _vineguardRoomContents;

    protected virtual void Start()
    {
        SideWall[] sideWalls = transform.GetComponentsInChildren<SideWall>();
        foreach(SideWall sideWall in sideWalls)
        {
            sideWall.SetVertexColorForBiome(Biome.Inside);
        }
    }

    public virtual IEnumerator InitAsync(TSRandom rng)
    {
        yield break;
    }

    public virtual void ResetState()
    {
    }
}
