using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One of the little figures of the mountain, dressed in one of its looks.
/// </summary>
public class Mans : MonoBehaviour
{
    [SerializeField]
    private tk2dSprite _body;
    [SerializeField]
    private List<string> _flyingLooks = new List<string>();

    public void GenerateRandomFlyingMan(TSRandom rng)
    {
        _body.SetSprite(_flyingLooks.RandomItem(rng));
    }
}
