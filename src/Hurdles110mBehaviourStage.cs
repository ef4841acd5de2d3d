using System;
using System.Collections.Generic;

/// <summary>
/// Parallel lists: the rival covers distancesToCover[i] in desiredTimes[i] seconds.
/// </summary>
[Serializable]
public class Hurdles110mBehaviourStage
{
    public List<float> desiredTimes;
    public List<float> distancesToCover;
}
