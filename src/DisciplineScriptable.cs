/*
 * Asset for one discipline: display data, unlock level, world record, score formatting and the
 * scene number to load.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Discipline", menuName = "DisciplineScriptable", order = 1)]
public class DisciplineScriptable : ScriptableObject
{
    public Discipline Discipline;

    public Sprite DisciplineLogo;

    public string DisciplineName;

    public string DisciplineInfo;

    public int UnlockLevel;

    public float WorldRecord;

    /// <summary>
    /// Standard .NET numeric format string; "N3" shows three decimals.
    /// </summary>
    public string scoreFormat = "N3";
    public string scoreSufix;

    public bool isTechnical;

    public int sceneNumber;
}
