using UnityEngine;

/// <summary>
/// The title screen's menus: which screen shows, and the move to the settings.
/// </summary>
public class TitleScreen : MonoBehaviour
{
    private static TitleScreen _instance;
    public static TitleScreen Instance { get { return _instance; } }

    private ActiveMenuScreen _currentMenuScreen = ActiveMenuScreen.Main;
    public ActiveMenuScreen CurrentMenuScreen { get { return _currentMenuScreen; } }

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Shows the settings screen with its options menu open.
    /// </summary>
    public void MoveToSettings(bool pausing)
    {
        _currentMenuScreen = ActiveMenuScreen.Settings;
        OptionsRadial.Instance.Open();
    }
}
