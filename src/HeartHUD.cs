using UnityEngine;

/// <summary>
/// The hearts on screen: one icon for each heart the player has.
/// </summary>
public class HeartHUD : MonoBehaviour
{
    private static HeartHUD _instance;
    public static HeartHUD Instance { get { return _instance; } }

    [SerializeField]
    private GameObject[] _heartIcons;

    private void Awake()
    {
        _instance = this;
    }

    private void LateUpdate()
    {
        for (int i = 0; i < _heartIcons.Length; i++)
        {
            _heartIcons[i].SetActive(i < HeartManager.instance.NumHearts);
        }
    }

    /// <summary>
    /// Hearts gained from a vine's heart pickup.
    /// </summary>
    public void AddHeartsOnVineBump(int hearts)
    {
        for (int i = 0; i < hearts; i++)
        {
            HeartManager.instance.IncreaseHeartCount();
        }
    }
}
