/*
 * A yield instruction that waits on unscaled real time, so it still completes while Time.timeScale
 * is 0.
 */
using UnityEngine;

public sealed class WaitForRealSeconds : CustomYieldInstruction
{
    private readonly float _endTime;

    public WaitForRealSeconds(float seconds)
    {
        _endTime = Time.realtimeSinceStartup + seconds;
    }

    public override bool keepWaiting
    {
        get { return _endTime > Time.realtimeSinceStartup; }
    }
}
