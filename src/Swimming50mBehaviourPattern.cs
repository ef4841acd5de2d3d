using System;
using System.Collections.Generic;

/// <summary>
/// How one 50 m swimming rival paces the race; the race uses stage 0.
/// </summary>
[Serializable]
public class Swimming50mBehaviourPattern
{
    public List<Swimming50mBehaviourStage> BehaviourStages;
}
