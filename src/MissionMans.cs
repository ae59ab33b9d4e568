using UnityEngine;

/// <summary>
/// The mission givers at the camps. Once a mission completes they show it on their next update.
/// </summary>
public class MissionMans : MonoBehaviour
{
    public static bool _forceToCompletedStateNextUpdate;

    [SerializeField]
    private GameObject _completedState;

    private void Update()
    {
        if (_forceToCompletedStateNextUpdate)
        {
            _forceToCompletedStateNextUpdate = false;
            _completedState.SetActive(true);
        }
    }
}
