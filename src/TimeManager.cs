using UnityEngine;

/// <summary>
/// The game's own clock, which runs at its own rate on top of the engine's.
/// </summary>
public class TimeManager : MonoBehaviour
{
    private static TimeManager _instance;
    public static TimeManager Instance { get { return _instance; } }

    [SerializeField]
    private float _globalTimeScale = 1f;

    public float GlobalDeltaTime { get { return Time.deltaTime * _globalTimeScale; } }

    private void Awake()
    {
        _instance = this;
    }
}
