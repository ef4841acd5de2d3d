using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rivals' behaviour per event, one tier per mastery level (index = mastery level): paces for
/// the races, bot results for the technical events.
/// </summary>
[CreateAssetMenu(fileName = "BehavioursHolder", menuName = "BehavioursHolderData", order = 1)]
public class BehavioursHolderData : ScriptableObject
{
    public List<Run100mTier> Run100mTiers;
    public List<Hurdles110mTier> Hurdles110mTiers;
    public List<Swimming50mTier> Swimming50mTiers;
    public List<RowingTier> RowingTiers;
    public List<MiddleDistanceRunningTier> MiddleDistanceRunningTier;

    public List<TechnicalTier> WeightliftingTiers;
    public List<TechnicalTier> JavelinThrowTiers;
    public List<TechnicalTier> LongJumpTiers;
    public List<TechnicalTier> PoleVaultTiers;
}
