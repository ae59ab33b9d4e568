using UnityEngine;

/// <summary>
/// Makes the game camera it sits on known to the rest of the game.
/// </summary>
public class CameraManager : MonoBehaviour
{
    public static Camera main;

    private void Awake()
    {
        main = GetComponent<Camera>();
    }
}
