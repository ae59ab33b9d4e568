using UnityEngine;

/// <summary>
/// Waits the given seconds of unscaled time, so it ignores Time.timeScale.
/// </summary>
public class WaitForSecondsUnscaled : CustomYieldInstruction
{
    private readonly float _endTime;

    public WaitForSecondsUnscaled(float seconds)
    {
        _endTime = Time.unscaledTime + seconds;
    }

    public override bool keepWaiting
    {
        get { return Time.unscaledTime < _endTime; }
    }
}
