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

    private void Awake()
    {
        _instance = this;
    }
}
