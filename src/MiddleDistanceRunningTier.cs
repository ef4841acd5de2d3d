using System;
using System.Collections.Generic;

/// <summary>
/// The middle distance running rivals' patterns for one mastery level; each rival draws a different one.
/// </summary>
[Serializable]
public class MiddleDistanceRunningTier
{
    public List<MiddleDistanceRunningBehaviourPattern> BehaviourPatterns;
}
