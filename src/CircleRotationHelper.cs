using System.Collections.Generic;

/// <summary>
/// Steps through a circle's rotation speeds (degrees per second, the sign is the direction). Each
/// speed lasts the seconds at the same index, or until the next throw when changeOnThrow is set.
/// </summary>
public class CircleRotationHelper
{
    private List<float> rotations;
    private List<float> seconds;
    private bool changeOnThrow;
    private int rotIdx;
    private float actTime;

    public void Init(List<float> rotations, List<float> seconds, bool changeOnThrow)
    {
        this.rotations = rotations;
        this.seconds = seconds;
        this.changeOnThrow = changeOnThrow;
        rotIdx = 0;
        actTime = 0;
    }

    public float GetCurrentSpeed()
    {
        if (rotations.Count == 0)
            return 0;
        return rotations[rotIdx];
    }

    public void AddTimeDelta(float delta)
    {
        if (changeOnThrow || rotations.Count < 2 || rotIdx >= seconds.Count)
            return;

        actTime += delta;
        if (actTime >= seconds[rotIdx])
        {
            // The overshoot is kept, so the switches do not drift.
            actTime -= seconds[rotIdx];
            ChangeRotation();
        }
    }

    /// <summary>
    /// Moves to the next speed, wrapping to the first after the last.
    /// </summary>
    public void ChangeRotation()
    {
        rotIdx++;
        if (rotIdx >= rotations.Count)
            rotIdx = 0;
    }

    public void OnThrow()
    {
        if (changeOnThrow)
            ChangeRotation();
    }
}
