using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the z of each static layer, so objects on one layer never fight over depth.
/// </summary>
public class StaticZManager : MonoBehaviour
{
    private static StaticZManager _instance;
    public static StaticZManager Instance { get { return _instance; } }

    [SerializeField]
    private List<ZObj> _zTable = new List<ZObj>();

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// The layer's z, or infinity for a layer the table has no z for.
    /// </summary>
    public float ZForLayer(ZLayer layer)
    {
        ZObj entry = _zTable.Find(z => z._layer == layer);
        return entry == null ? Mathf.Infinity : entry._zValue;
    }
}
