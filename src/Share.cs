using System;
using UnityEngine;

/// <summary>
/// Persistent singleton of scene 0 that shares a result: it builds a message with the score and
/// the event's name and opens it as a share link.
/// </summary>
public class Share : MonoBehaviour
{
    public static Share instance;

    private const string ShareUrl = "https://share.example/?text=";

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The score comes already formatted with the event's scoreFormat; the event's suffix follows
    /// it, e.g. "I scored 10.512s in 100 METERS! Can you beat it?".
    /// </summary>
    public void ShareScore(string score, Discipline discipline)
    {
        DisciplineScriptable discData = ResourcesHolder.Instance.GetDisciplineData(discipline);
        string message = string.Format("I scored {0}{1} in {2}! Can you beat it?", score, discData.scoreSufix, discData.DisciplineName);
        Application.OpenURL(ShareUrl + Uri.EscapeDataString(message));
    }
}
