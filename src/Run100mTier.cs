using System;
using System.Collections.Generic;

/// <summary>
/// The 100 m sprint rivals' patterns for one mastery level; each rival draws a different one.
/// </summary>
[Serializable]
public class Run100mTier
{
    public List<Run100mBehaviourPattern> BehaviourPatterns;
}
