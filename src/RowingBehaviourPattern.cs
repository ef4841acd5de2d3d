using System;
using System.Collections.Generic;

/// <summary>
/// How one rowing rival paces the race; the race uses stage 0.
/// </summary>
[Serializable]
public class RowingBehaviourPattern
{
    public List<RowingBehaviourStage> BehaviourStages;
}
