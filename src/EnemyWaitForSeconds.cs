using UnityEngine;

/// <summary>
/// Waits the given seconds of enemy time, which stands still while the enemies are frozen.
/// </summary>
public class EnemyWaitForSeconds : CustomYieldInstruction
{
    private float _remaining;
    private int _lastFrame;

    public EnemyWaitForSeconds(float seconds)
    {
        _remaining = seconds;
        _lastFrame = Time.frameCount;
    }

    public override bool keepWaiting
    {
        get
        {
            if (Time.frameCount != _lastFrame)
            {
                _lastFrame = Time.frameCount;
                if (!EnemyManager.Instance.Freeze)
                {
                    _remaining -= Time.deltaTime;
                }
            }
            return _remaining > 0f;
        }
    }
}
