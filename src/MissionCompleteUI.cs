using UnityEngine;

/// <summary>
/// The panel that shows when the player completes a mission.
/// </summary>
public class MissionCompleteUI : MonoBehaviour
{
    private static MissionCompleteUI _instance;
    public static MissionCompleteUI Instance { get { return _instance; } }

    [SerializeField]
    private GameObject _panel;

    private void Awake()
    {
        _instance = this;
    }

    public void ShowMissionCompleteUI()
    {
        _panel.SetActive(true);
    }
}
