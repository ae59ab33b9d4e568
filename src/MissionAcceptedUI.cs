using UnityEngine;

/// <summary>
/// The panel that shows when the player takes on a mission.
/// </summary>
public class MissionAcceptedUI : MonoBehaviour
{
    private static MissionAcceptedUI _instance;
    public static MissionAcceptedUI Instance { get { return _instance; } }

    [SerializeField]
    private GameObject _panel;

    private void Awake()
    {
        _instance = this;
    }

    public void ShowMissionAcceptedUI()
    {
        _panel.SetActive(true);
    }
}
