using System;
using System.Collections.Generic;

/// <summary>
/// The 50 m swimming rivals' patterns for one mastery level; each rival draws a different one.
/// </summary>
[Serializable]
public class Swimming50mTier
{
    public List<Swimming50mBehaviourPattern> BehaviourPatterns;
}
