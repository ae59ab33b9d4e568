using UnityEngine;

/// <summary>
/// The five coloured tokens on screen, each marked once the player has collected it.
/// </summary>
public class McGuffinUI : MonoBehaviour
{
    private static McGuffinUI _instance;
    public static McGuffinUI Instance { get { return _instance; } }

    [SerializeField]
    private GameObject[] _collectedMarks;

    private void Awake()
    {
        _instance = this;
    }

    public bool IsCollected(int index)
    {
        return _collectedMarks[index].activeSelf;
    }

    public void PickedUpMcGuffin(int index)
    {
        _collectedMarks[index].SetActive(true);
    }
}
