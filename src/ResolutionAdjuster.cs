using UnityEngine;

/// <summary>
/// Fits the game to the screen, in a horizontal or a vertical layout.
/// </summary>
public class ResolutionAdjuster : MonoBehaviour
{
    private static ResolutionAdjuster _instance;
    public static ResolutionAdjuster Instance { get { return _instance; } }

    [SerializeField]
    private bool _horizontal = true;
    public bool Horizontal { get { return _horizontal; } }

    /// <summary>
    /// Holds the game camera's size while a cinematic has the camera.
    /// </summary>
    public bool _freezeGameCameraSizeUpdate;

    private void Awake()
    {
        _instance = this;
    }
}
