using System;
using UnityEngine;

/// <summary>
/// Keeps time with the music and tells its listeners when it starts and stops.
/// </summary>
public class MusicMetronome : MonoBehaviour
{
    private static MusicMetronome _instance;
    public static MusicMetronome Instance { get { return _instance; } }

    public event Action OnStartMetronome = delegate { };
    public event Action OnStopMetronome = delegate { };

    private void Awake()
    {
        _instance = this;
    }

    public void StartMetronome()
    {
        OnStartMetronome();
    }

    public void StopMetronome()
    {
        OnStopMetronome();
    }
}
