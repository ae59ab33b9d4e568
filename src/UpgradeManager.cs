using System;
using UnityEngine;

public class UpgradeManager : MonoBehaviour
{
    private static UpgradeManager _instance;
    public static UpgradeManager Instance { get { return _instance; } }

    /// <summary>
    /// Every upgrade flag together: the set a player has planted once they have planted each kind.
    /// </summary>
    public static readonly GameUpgradeTypeFlags AllFlags = AllUpgradeFlags();

    private void Awake()
    {
        _instance = this;
    }

    private static GameUpgradeTypeFlags AllUpgradeFlags()
    {
        GameUpgradeTypeFlags all = GameUpgradeTypeFlags.None;
        foreach (GameUpgradeTypeFlags flag in Enum.GetValues(typeof(GameUpgradeTypeFlags)))
        {
            all |= flag;
        }
        return all;
    }
}
