using System;
using System.Collections.Generic;

/// <summary>
/// The rowing rivals' patterns for one mastery level; each rival draws a different one.
/// </summary>
[Serializable]
public class RowingTier
{
    public List<RowingBehaviourPattern> BehaviourPatterns;
}
