using System.Collections;
using CrossPlatform;
using UnityEngine;

/// <summary>
/// Shakes the controller: each one-shot asks the platform to vibrate for a moment, at the
/// strength the player chose.
/// </summary>
public class RumbleManager : MonoBehaviour
{
    private const float ONESHOT_TIME = 0.25f;
    private const int FULL_MOTOR = 255;

    private static RumbleManager _instance;
    public static RumbleManager Instance { get { return _instance; } }

    private bool _rumbling;
    public bool IsRumbling { get { return _rumbling; } }

    private void Awake()
    {
        _instance = this;
    }

    public void PlayRumbleOneshot(RumbleOneshot oneshot)
    {
        StopAllCoroutines();
        StartCoroutine(OneshotRoutine());
    }

    private IEnumerator OneshotRoutine()
    {
        int strength = Mathf.RoundToInt(FULL_MOTOR * PersistentGameManager.Instance.GetSavedRumbleModifier());
        _rumbling = true;
        Platform.SetVibration(0, strength, strength);
        yield return new WaitForSeconds(ONESHOT_TIME);
        Platform.SetVibration(0, 0, 0);
        _rumbling = false;
    }
}
