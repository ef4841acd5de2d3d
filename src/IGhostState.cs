using System.Collections.Generic;

/// <summary>
/// A state of a rival (ghost) in a race, driven by the times it should take for each stretch.
/// </summary>
public interface IGhostState
{
    void SetDesiredTimes(List<float> times);
    void EnterState();
    void UpdateState();
    void ExitState();
}
