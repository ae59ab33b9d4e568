/*
 * Keeps the player's upgrades in a list on the last instance to wake, and can hand out a random
 * test set. GrantRandomUpgradeSetForTestingBoss builds a pool of UpgradeType values that also name
 * a GameUpgradeTypeFlags member, leaving out None and types already held. It then draws up to
 * three without repeats through GainUpgrade. AllFlags is computed once, when the class is first
 * used, by OR-ing every flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UpgradeManager : MonoBehaviour
{
    private static UpgradeManager _instance;
    public static UpgradeManager Instance { get { return _instance; } }

    /// <summary>
    /// Every upgrade flag together: the set a player has planted once they have planted each kind.
    /// </summary>
    public static readonly GameUpgradeTypeFlags AllFlags = AllUpgradeFlags();

    /// <summary>
    /// At most three upgrades per test set, and fewer when the pool is smaller.
    /// </summary>
    private const int BOSS_TEST_SET_SIZE = 3;

    private readonly List<ActiveUpgrade> _activeUpgrades = new List<ActiveUpgrade>();
    public List<ActiveUpgrade> ActiveUpgrades { get { return _activeUpgrades; } }

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Grants a few different plantable upgrades at random, to try the boss with.
    /// </summary>
    public void GrantRandomUpgradeSetForTestingBoss()
    {
        List<UpgradeType> plantable = new List<UpgradeType>();
        foreach (UpgradeType type in Enum.GetValues(typeof(UpgradeType)))
        {
            // Matching is by name, not number: Enum.IsDefined with a string checks for a flag
            // member with exactly that name, case included.
            if (type != UpgradeType.None && Enum.IsDefined(typeof(GameUpgradeTypeFlags), type.ToString()) && !_activeUpgrades.Exists(u => u.Type == type))
            {
                plantable.Add(type);
            }
        }
        // For example, a pool of five loses three entries and keeps two, while a pool of two stops
        // the loop after two draws.
        for (int i = 0; i < BOSS_TEST_SET_SIZE && plantable.Count > 0; i++)
        {
            // The int overload of Random.Range excludes its maximum, so the index always falls
            // inside the pool.
            int index = UnityEngine.Random.Range(0, plantable.Count);
            GainUpgrade(new ActiveUpgrade(plantable[index], -1));
            plantable.RemoveAt(index);
        }
    }

    public void GainUpgrade(ActiveUpgrade upgrade)
    {
        // Nothing here checks for duplicates; only the test grant filters out types already held.
        _activeUpgrades.Add(upgrade);
    }

    private static GameUpgradeTypeFlags AllUpgradeFlags()
    {
        GameUpgradeTypeFlags all = GameUpgradeTypeFlags.None;
        // Every member is OR-ed in, None and any combined members included. For example, flags
        // worth 1, 2 and 4 give 7.
        foreach (GameUpgradeTypeFlags flag in Enum.GetValues(typeof(GameUpgradeTypeFlags)))
        {
            all |= flag;
        }
        return all;
    }
}
