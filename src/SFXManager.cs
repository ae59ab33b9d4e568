using UnityEngine;

/// <summary>
/// Plays the game's sound effects.
/// </summary>
public class SFXManager : MonoBehaviour
{
    private static SFXManager _instance;
    public static SFXManager Instance { get { return _instance; } }

    public SFXVector _introCorruptionVector;
    public SFXVector _seedFreakoutVector;

    private void Awake()
    {
        _instance = this;
    }
}
