using System;
using System.Collections.Generic;

/// <summary>
/// How one 110 m hurdles rival paces the race; the race uses stage 0.
/// </summary>
[Serializable]
public class Hurdles110mBehaviourPattern
{
    public List<Hurdles110mBehaviourStage> BehaviourStages;
}
