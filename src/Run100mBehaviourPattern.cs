using System;
using System.Collections.Generic;

/// <summary>
/// How one 100 m sprint rival paces the race; the race uses stage 0.
/// </summary>
[Serializable]
public class Run100mBehaviourPattern
{
    public List<Run100mBehaviourStage> BehaviourStages;
}
