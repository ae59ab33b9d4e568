using UnityEngine;

/// <summary>
/// The seeds orbiting the ball, ready to be planted.
/// </summary>
public class OrbitalContainer : MonoBehaviour
{
    private static OrbitalContainer _instance;
    public static OrbitalContainer Instance { get { return _instance; } }

    [SerializeField]
    private int _orbitalCount;
    public int OrbitalCount { get { return _orbitalCount; } }

    private void Awake()
    {
        _instance = this;
    }

    public void LoseAllOrbitals()
    {
        _orbitalCount = 0;
    }
}
