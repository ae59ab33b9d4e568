using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Oversees the enemies: while frozen they hold still.
/// </summary>
public class EnemyManager : MonoBehaviour
{
    private static EnemyManager _instance;
    public static EnemyManager Instance { get { return _instance; } }

    private bool _freeze;
    public bool Freeze
    {
        get { return _freeze; }
        set { _freeze = value; }
    }

    /// <summary>
    /// What the enemies chase.
    /// </summary>
    [SerializeField]
    private List<GameObject> _enemyTargets = new List<GameObject>();

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// The nearest active target, or null when there is none.
    /// </summary>
    public GameObject GetNearestEnemyTarget(Vector3 position)
    {
        GameObject nearest = null;
        float nearestDistance = float.MaxValue;
        foreach (GameObject target in _enemyTargets)
        {
            if (target == null || !target.activeInHierarchy)
            {
                continue;
            }
            float distance = Vector3.Distance(position, target.transform.position);
            if (distance < nearestDistance)
            {
                nearest = target;
                nearestDistance = distance;
            }
        }
        return nearest;
    }
}
