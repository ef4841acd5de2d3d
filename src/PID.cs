using System;

/// <summary>
/// Proportional-integral-derivative controller: Update gives the correction that moves current
/// toward target.
/// </summary>
[Serializable]
public class PID
{
    public float pFactor;
    public float iFactor;
    public float dFactor;

    private float integral;
    private float lastError;

    /// <summary>
    /// With a deltaTime of 0 nothing is integrated and the derivative term is 0.
    /// </summary>
    public float Update(float target, float current, float deltaTime)
    {
        float error = target - current;
        integral += error * deltaTime;
        float derivative = 0f;
        if (deltaTime != 0f)
        {
            derivative = (error - lastError) / deltaTime;
        }
        lastError = error;
        return error * pFactor + integral * iFactor + derivative * dFactor;
    }
}
