using UnityEngine;

/// <summary>
/// One hurdles lane: where its runner starts and the line of hurdles in it.
/// </summary>
public class HurdlesLineData
{
    public Vector3 CharacterStartPosition;
    public Transform HurdlesLine;
}
