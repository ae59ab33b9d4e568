using UnityEngine;

/// <summary>
/// The radial options menu of the settings screen.
/// </summary>
public class OptionsRadial : MonoBehaviour
{
    private static OptionsRadial _instance;
    public static OptionsRadial Instance { get { return _instance; } }

    private OptionsState _menuState = OptionsState.Closed;
    public OptionsState MenuState { get { return _menuState; } }

    private void Awake()
    {
        _instance = this;
    }

    public void Open()
    {
        _menuState = OptionsState.Main;
    }
}
