using System;
using System.Collections.Generic;

/// <summary>
/// The 110 m hurdles rivals' patterns for one mastery level; each rival draws a different one.
/// </summary>
[Serializable]
public class Hurdles110mTier
{
    public List<Hurdles110mBehaviourPattern> BehaviourPatterns;
}
