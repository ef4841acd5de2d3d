using System;
using System.Collections.Generic;

/// <summary>
/// How one middle distance running rival paces the race; the race uses stage 0.
/// </summary>
[Serializable]
public class MiddleDistanceRunningBehaviourPattern
{
    public List<MiddleDistanceRunningBehaviourStage> BehaviourStages;
}
