/*
 * Asset that pairs a bonus with its display text and the experience it gives at each mastery
 * level.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Bonus", menuName = "BonusScriptable", order = 1)]
public class BonusScriptable : ScriptableObject
{
    public Bonus bonus;

    public string text = "Bonus...";

    public int[] masteryExperience;
}
